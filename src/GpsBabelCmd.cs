using System;
using ixlera;

namespace GpsBabelCmd
{
    public enum IOType { File, Gps }

    /// <summary>
    /// The project's wrapper of the gpsbabel program: builds its arguments from the current unit's
    /// brand and port and the flags set by the caller, and runs it through CmdRunner.
    /// </summary>
    public class clsGpsBabel
    {
        private CmdRunner m_runner = new CmdRunner();
        private string m_resultString = "";

        public string inputFileName = "";
        public string outputFileName = "";
        public string InputFormat = "gpx";
        public string OutputFormat = "gpx";
        public IOType InputIOType = IOType.File;
        public IOType OutputIOType = IOType.File;
        public bool ProcessWaypointsInformation;
        public bool ProcessTracksInformation;
        public bool ProcessRoutesInformation;

        /// <summary>What gpsbabel wrote to standard output and standard error in the last run.</summary>
        public string ResultString
        {
            get { return m_resultString; }
        }

        /// <summary>The argument string for the current settings and the current unit.</summary>
        public string Evaluate()
        {
            string args = (ProcessWaypointsInformation ? "-w " : "") + (ProcessTracksInformation ? "-t " : "") + (ProcessRoutesInformation ? "-r " : "");
            args += "-i " + Side_Evaluate(InputIOType, InputFormat, "-f", inputFileName);
            args += " -o " + Side_Evaluate(OutputIOType, OutputFormat, "-F", outputFileName);
            return args;
        }

        private static string Side_Evaluate(IOType ioType, string format, string fileFlag, string fileName)
        {
            if (ioType == IOType.Gps)
            {
                return Project.currentGPS.GPSBrand.ToLower() + " " + fileFlag + " " + Project.currentGPS.GPSPort;
            }
            return format + " " + fileFlag + " \"" + fileName + "\"";
        }

        /// <summary>Runs gpsbabel with args; realTime hands each output line to the current unit's location.</summary>
        public void Execute(string args, int timeout, bool realTime)
        {
            string output;
            m_resultString = "";
            m_runner.executeCommand(Project.gpsbabelPath, args, Project.miscFolderPath, "", out output, timeout, realTime);
            m_resultString = output + m_runner.ErrorString;
        }

        public void Kill()
        {
            m_runner.killCommand();
        }
    }
}
