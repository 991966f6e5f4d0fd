// Stand-in for the ExifLibrary that the image-linking form uses, which no package registry here serves.
// Own code: it reads a JPEG's Exif segment (IFD0, the Exif and GPS IFDs, and IFD1's thumbnail), and
// Save writes that segment back in the file's byte order, leaving the image data untouched.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace ExifLibrary
{
    /// <summary>A tag: its IFD (IFD0 = 100000, Exif = 200000, GPS = 300000, IFD1 = 400000) plus its number.</summary>
    public enum ExifTag
    {
        DateTime = 100306,
        GPSLatitudeRef = 300001,
        GPSLatitude = 300002,
        GPSLongitudeRef = 300003,
        GPSLongitude = 300004,
        GPSAltitude = 300006,
        GPSDOP = 300011,
        GPSImgDirection = 300017
    }

    public enum GPSLatitudeRef { North, South }

    public enum GPSLongitudeRef { East, West }

    /// <summary>One Exif entry: its TIFF type, count and bytes as stored, and its value.</summary>
    public class ExifProperty
    {
        internal ushort Type;
        internal uint Count;
        internal byte[] Raw;

        internal ExifProperty(ExifTag tag)
        {
            Tag = tag;
        }

        public ExifTag Tag { get; private set; }

        public string Name
        {
            // A tag outside the few named in this ExifTag is named "Tag" plus its number in four
            // hex digits, whereas the real ExifLibrary names most standard Exif tags.
            get { return Enum.IsDefined(typeof(ExifTag), Tag) ? Tag.ToString() : "Tag" + ((int)Tag % 100000).ToString("X4"); }
        }

        public virtual object Value { get; internal set; }

        /// <summary>The value as text.</summary>
        public override string ToString()
        {
            if (Value is Array)
                return string.Join(" ", ((Array)Value).Cast<object>());
            return Convert.ToString(Value);
        }

        /// <summary>The entry's bytes in the given byte order.</summary>
        internal virtual byte[] Encode(bool littleEndian)
        {
            return Raw;
        }
    }

    public class GPSLatitudeLongitude : ExifProperty
    {
        public GPSLatitudeLongitude(ExifTag tag, MathEx.UFraction32[] value) : base(tag)
        {
            Type = 5;
            Count = 3;
            Value = value;
        }

        public MathEx.UFraction32 Degrees { get { return ((MathEx.UFraction32[])Value)[0]; } }
        public MathEx.UFraction32 Minutes { get { return ((MathEx.UFraction32[])Value)[1]; } }
        public MathEx.UFraction32 Seconds { get { return ((MathEx.UFraction32[])Value)[2]; } }

        public override string ToString()
        {
            return Degrees.ToDouble() + "°" + Minutes.ToDouble() + "'" + Seconds.ToDouble() + "\"";
        }

        internal override byte[] Encode(bool littleEndian)
        {
            List<byte> bytes = new List<byte>();
            foreach (MathEx.UFraction32 f in (MathEx.UFraction32[])Value)
            {
                bytes.AddRange(ExifFile.Bytes(f.Numerator, littleEndian));
                bytes.AddRange(ExifFile.Bytes(f.Denominator, littleEndian));
            }
            return bytes.ToArray();
        }
    }

    /// <summary>A hemisphere reference (GPSLatitudeRef or GPSLongitudeRef), stored as its ASCII letter.</summary>
    public class ExifEnumProperty<T> : ExifProperty where T : struct
    {
        public ExifEnumProperty(ExifTag tag, T value) : base(tag)
        {
            Type = 2;
            Count = 2;
            Value = value;
            Raw = new byte[] { (byte)value.ToString()[0], 0 };
        }
    }

    /// <summary>The Exif thumbnail, a small JPEG.</summary>
    public class ExifThumbnail
    {
        internal readonly byte[] Data;

        internal ExifThumbnail(byte[] data)
        {
            Data = data;
        }

        public Bitmap ToBitmap()
        {
            return new Bitmap(new MemoryStream(Data));
        }
    }

    public class ExifFile
    {
        private const int IFD0 = 100000, ExifIFD = 200000, GPSIFD = 300000, IFD1 = 400000;
        private const ushort ExifPointer = 0x8769, GPSPointer = 0x8825, ThumbnailOffset = 0x0201, ThumbnailLength = 0x0202;

        private bool m_littleEndian = true;
        private byte[] m_tiff;

        public Dictionary<ExifTag, ExifProperty> Properties { get; private set; }
        public ExifThumbnail Thumbnail { get; private set; }

        private ExifFile()
        {
            Properties = new Dictionary<ExifTag, ExifProperty>();
        }

        /// <summary>Reads the Exif segment of a JPEG; a JPEG without one gives no properties.</summary>
        public static ExifFile Read(string path)
        {
            ExifFile file = new ExifFile();
            byte[] jpeg = File.ReadAllBytes(path);
            int start, length;
            if (!Segment_Find(jpeg, out start, out length))
                return file;
            file.m_tiff = new byte[length - 8];
            Array.Copy(jpeg, start + 10, file.m_tiff, 0, file.m_tiff.Length);
            file.m_littleEndian = file.m_tiff[0] == 'I';
            uint next = file.IFD_Read(file.U32(4), IFD0);
            if (next != 0)
                file.IFD_Read(next, IFD1);
            return file;
        }

        /// <summary>
        /// Finds the Exif APP1 segment: start is its marker's offset and length its length field.
        /// Throws when the file is not a JPEG.
        /// </summary>
        private static bool Segment_Find(byte[] jpeg, out int start, out int length)
        {
            if (jpeg.Length < 4 || jpeg[0] != 0xFF || jpeg[1] != 0xD8)
                throw new InvalidDataException("Not a JPEG file");
            start = 2;
            length = 0;
            while (start + 4 <= jpeg.Length && jpeg[start] == 0xFF && jpeg[start + 1] != 0xDA)
            {
                length = (jpeg[start + 2] << 8) | jpeg[start + 3];
                if (jpeg[start + 1] == 0xE1 && length > 8 && Encoding.ASCII.GetString(jpeg, start + 4, 6) == "Exif\0\0")
                    return true;
                start += 2 + length;
            }
            return false;
        }

        private ushort U16(long offset)
        {
            return m_littleEndian ? (ushort)(m_tiff[offset] | m_tiff[offset + 1] << 8) : (ushort)(m_tiff[offset] << 8 | m_tiff[offset + 1]);
        }

        private uint U32(long offset)
        {
            return m_littleEndian ? (uint)(U16(offset) | U16(offset + 2) << 16) : (uint)(U16(offset) << 16 | U16(offset + 2));
        }

        internal static byte[] Bytes(uint value, bool littleEndian)
        {
            byte[] b = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian != littleEndian) Array.Reverse(b);
            return b;
        }

        private static byte[] Bytes(ushort value, bool littleEndian)
        {
            byte[] b = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian != littleEndian) Array.Reverse(b);
            return b;
        }

        private static readonly int[] TypeSizes = { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };

        /// <summary>Reads one IFD into Properties and returns the offset of the next IFD.</summary>
        private uint IFD_Read(uint offset, int ifd)
        {
            ushort count = U16(offset);
            uint thumbnailOffset = 0, thumbnailLength = 0;
            for (int i = 0; i < count; i++)
            {
                long entry = offset + 2 + i * 12;
                ushort id = U16(entry), type = U16(entry + 2);
                uint n = U32(entry + 4);
                int size = (type < TypeSizes.Length ? TypeSizes[type] : 1) * (int)n;
                long data = size > 4 ? U32(entry + 8) : entry + 8;
                if (ifd == IFD0 && (id == ExifPointer || id == GPSPointer))
                {
                    IFD_Read(U32(entry + 8), id == ExifPointer ? ExifIFD : GPSIFD);
                    continue;
                }
                if (ifd == IFD1 && id == ThumbnailOffset) { thumbnailOffset = U32(entry + 8); continue; }
                if (ifd == IFD1 && id == ThumbnailLength) { thumbnailLength = U32(entry + 8); continue; }

                ExifTag tag = (ExifTag)(ifd + id);
                ExifProperty property = tag == ExifTag.GPSLatitude || tag == ExifTag.GPSLongitude
                    ? new GPSLatitudeLongitude(tag, Rationals(data, 3))
                    : new ExifProperty(tag) { Value = Value_Get(tag, type, n, data) };
                property.Type = type;
                property.Count = n;
                property.Raw = new byte[size];
                Array.Copy(m_tiff, data, property.Raw, 0, size);
                Properties[tag] = property;
            }
            if (thumbnailOffset > 0 && thumbnailLength > 0 && thumbnailOffset + thumbnailLength <= m_tiff.Length)
            {
                byte[] thumbnail = new byte[thumbnailLength];
                Array.Copy(m_tiff, thumbnailOffset, thumbnail, 0, thumbnailLength);
                Thumbnail = new ExifThumbnail(thumbnail);
            }
            return U32(offset + 2 + count * 12);
        }

        private MathEx.UFraction32[] Rationals(long data, uint count)
        {
            MathEx.UFraction32[] values = new MathEx.UFraction32[count];
            for (int i = 0; i < count; i++)
                values[i] = new MathEx.UFraction32(U32(data + i * 8), U32(data + i * 8 + 4));
            return values;
        }

        private object Value_Get(ExifTag tag, ushort type, uint count, long data)
        {
            switch (type)
            {
                case 2:
                    string text = Encoding.ASCII.GetString(m_tiff, (int)data, (int)count).TrimEnd('\0');
                    DateTime date;
                    if (tag == ExifTag.DateTime && DateTime.TryParseExact(text, "yyyy:MM:dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out date))
                        return date;
                    if (tag == ExifTag.GPSLatitudeRef)
                        return text == "S" ? GPSLatitudeRef.South : GPSLatitudeRef.North;
                    if (tag == ExifTag.GPSLongitudeRef)
                        return text == "W" ? GPSLongitudeRef.West : GPSLongitudeRef.East;
                    return text;
                case 3:
                    return count == 1 ? (object)U16(data) : Enumerable.Range(0, (int)count).Select(i => U16(data + i * 2)).ToArray();
                case 4:
                    return count == 1 ? (object)U32(data) : Enumerable.Range(0, (int)count).Select(i => U32(data + i * 4)).ToArray();
                case 5:
                    MathEx.UFraction32[] rationals = Rationals(data, count);
                    return count == 1 ? (object)rationals[0] : rationals;
                default:
                    byte[] bytes = new byte[count];
                    Array.Copy(m_tiff, data, bytes, 0, Math.Min(count, m_tiff.Length - data));
                    return bytes;
            }
        }

        /// <summary>Writes the properties and thumbnail as the Exif segment of the JPEG at path.</summary>
        public void Save(string path)
        {
            byte[] jpeg = File.ReadAllBytes(path);
            int start, length;
            if (!Segment_Find(jpeg, out start, out length))
            {
                start = 2;
                length = -2;
            }

            // Block sizes first, then each block with the offsets they give.
            Dictionary<int, List<ExifProperty>> ifds = new Dictionary<int, List<ExifProperty>>();
            foreach (int ifd in new[] { IFD0, ExifIFD, GPSIFD, IFD1 })
                ifds[ifd] = Properties.Values.Where(p => (int)p.Tag / 100000 * 100000 == ifd).OrderBy(p => (int)p.Tag).ToList();
            bool hasExif = ifds[ExifIFD].Count > 0, hasGPS = ifds[GPSIFD].Count > 0, hasIFD1 = Thumbnail != null;
            int[] extra = { (hasExif ? 1 : 0) + (hasGPS ? 1 : 0), 0, 0, hasIFD1 ? 2 : 0 };
            int[] order = { IFD0, ExifIFD, GPSIFD, IFD1 };
            int[] offsets = new int[4];
            int position = 8;
            for (int i = 0; i < 4; i++)
            {
                offsets[i] = position;
                if (i == 0 || (i == 1 && hasExif) || (i == 2 && hasGPS) || (i == 3 && hasIFD1))
                    position += IFD_Size(ifds[order[i]], extra[i]);
            }
            int thumbnailOffset = position;

            MemoryStream tiff = new MemoryStream();
            tiff.Write(m_littleEndian ? new byte[] { 0x49, 0x49 } : new byte[] { 0x4D, 0x4D }, 0, 2);
            tiff.Write(Bytes((ushort)42, m_littleEndian), 0, 2);
            tiff.Write(Bytes((uint)8, m_littleEndian), 0, 4);
            List<uint[]> pointers = new List<uint[]>();
            if (hasExif) pointers.Add(new uint[] { ExifPointer, (uint)offsets[1] });
            if (hasGPS) pointers.Add(new uint[] { GPSPointer, (uint)offsets[2] });
            IFD_Write(tiff, ifds[IFD0], pointers, hasIFD1 ? (uint)offsets[3] : 0);
            if (hasExif) IFD_Write(tiff, ifds[ExifIFD], new List<uint[]>(), 0);
            if (hasGPS) IFD_Write(tiff, ifds[GPSIFD], new List<uint[]>(), 0);
            if (hasIFD1)
            {
                IFD_Write(tiff, ifds[IFD1], new List<uint[]> { new uint[] { ThumbnailOffset, (uint)thumbnailOffset }, new uint[] { ThumbnailLength, (uint)Thumbnail.Data.Length } }, 0);
                tiff.Write(Thumbnail.Data, 0, Thumbnail.Data.Length);
            }

            byte[] body = tiff.ToArray();
            int segmentLength = body.Length + 8;
            if (segmentLength > 0xFFFF)
                throw new InvalidDataException("Exif segment too large");
            using (FileStream output = File.Create(path))
            {
                output.Write(jpeg, 0, start);
                output.Write(new byte[] { 0xFF, 0xE1, (byte)(segmentLength >> 8), (byte)segmentLength }, 0, 4);
                output.Write(Encoding.ASCII.GetBytes("Exif\0\0"), 0, 6);
                output.Write(body, 0, body.Length);
                int rest = start + 2 + length;
                output.Write(jpeg, rest, jpeg.Length - rest);
            }
        }

        private static int IFD_Size(List<ExifProperty> properties, int pointerCount)
        {
            int size = 2 + 12 * (properties.Count + pointerCount) + 4;
            foreach (ExifProperty p in properties)
            {
                int length = p.Encode(true).Length;
                if (length > 4) size += length + length % 2;
            }
            return size;
        }

        /// <summary>Writes one IFD at the stream's position, its larger values right after it.</summary>
        private void IFD_Write(MemoryStream tiff, List<ExifProperty> properties, List<uint[]> pointers, uint next)
        {
            List<object[]> entries = properties.Select(p => new object[] { (ushort)((int)p.Tag % 100000), p.Type, p.Count, p.Encode(m_littleEndian) })
                .Concat(pointers.Select(p => new object[] { (ushort)p[0], (ushort)4, 1u, Bytes(p[1], m_littleEndian) }))
                .OrderBy(e => (ushort)e[0]).ToList();
            long dataOffset = tiff.Position + 2 + 12 * entries.Count + 4;
            MemoryStream data = new MemoryStream();
            tiff.Write(Bytes((ushort)entries.Count, m_littleEndian), 0, 2);
            foreach (object[] entry in entries)
            {
                byte[] value = (byte[])entry[3];
                tiff.Write(Bytes((ushort)entry[0], m_littleEndian), 0, 2);
                tiff.Write(Bytes((ushort)entry[1], m_littleEndian), 0, 2);
                tiff.Write(Bytes((uint)entry[2], m_littleEndian), 0, 4);
                if (value.Length > 4)
                {
                    tiff.Write(Bytes((uint)(dataOffset + data.Length), m_littleEndian), 0, 4);
                    data.Write(value, 0, value.Length);
                    if (value.Length % 2 == 1) data.WriteByte(0);
                }
                else
                {
                    tiff.Write(value, 0, value.Length);
                    tiff.Write(new byte[4 - value.Length], 0, 4 - value.Length);
                }
            }
            tiff.Write(Bytes(next, m_littleEndian), 0, 4);
            data.WriteTo(tiff);
        }
    }
}

namespace ExifLibrary.MathEx
{
    public struct UFraction32
    {
        public UFraction32(uint numerator, uint denominator) : this()
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        public UFraction32(uint value) : this(value, 1) { }

        public uint Numerator { get; private set; }
        public uint Denominator { get; private set; }

        public double ToDouble()
        {
            return Denominator == 0 ? 0 : (double)Numerator / Denominator;
        }

        public override string ToString()
        {
            return ToDouble().ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
