using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ixlera;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ixlera.Tests
{
    /// <summary>
    /// Starts the program's state as Program.Main does, and answers the dialogs that a job opens:
    /// each answer is tried on the newest open dialog until one takes it; a dialog that none takes
    /// is closed and recorded.
    /// </summary>
    public class UI : IDisposable
    {
        public readonly frmIXLERA Form;
        public readonly List<string> Closed = new List<string>();
        public readonly string Folder;
        private readonly Queue<Func<Form, bool>> m_answers = new Queue<Func<Form, bool>>();

        public UI()
        {
            Project.Settings_Load();
            Project.currentGPS = new clsGPS();
            Folder = Path.Combine(Path.GetTempPath(), "ixlera-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Project.logFile = Path.Combine(Folder, "test.log");
            Form = new frmIXLERA();
            Form.Show();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate { Dialog_Answer(); };
            timer.Start();
            Form.Disposed += delegate { timer.Dispose(); };
        }

        /// <summary>Queues answers, in order, for the dialogs the next call opens.</summary>
        public UI Answer(params Func<Form, bool>[] answers)
        {
            foreach (Func<Form, bool> answer in answers) m_answers.Enqueue(answer);
            return this;
        }

        private void Dialog_Answer()
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Form && f.Visible && f.Modal);
            if (dialog == null) return;
            if (m_answers.Count > 0 && m_answers.Peek()(dialog))
            {
                m_answers.Dequeue();
                return;
            }
            Closed.Add(dialog.GetType().Name + ": " + dialog.Text);
            dialog.Close();
        }

        public string Log
        {
            get { return File.Exists(Project.logFile) ? File.ReadAllText(Project.logFile) : ""; }
        }

        public DataGridView Grid(string name)
        {
            return (DataGridView)Form.Controls.Find(name, true).Single();
        }

        public void Click(string menuItem)
        {
            ((ToolStripMenuItem)Form.MainMenuStrip.Items.Find(menuItem, true).Single()).PerformClick();
        }

        /// <summary>The grid's rows, but the new-row line, as column name -> text.</summary>
        public static List<Dictionary<string, string>> Rows(DataGridView dgv)
        {
            return dgv.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => dgv.Columns.Cast<DataGridViewColumn>().ToDictionary(c => c.Name, c => Convert.ToString(r.Cells[c.Index].Value, System.Globalization.CultureInfo.InvariantCulture)))
                .ToList();
        }

        public string Write(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            Form.Dispose();
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
