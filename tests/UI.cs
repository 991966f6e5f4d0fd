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

        private static IEnumerable<Control> Controls_All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls_All(c)));
        }

        /// <summary>An answer for the program's open or save dialog: the file type whose name starts with type, then path.</summary>
        public static Func<Form, bool> ChooseFile(string path, string type)
        {
            return dialog =>
            {
                List<ComboBox> combos = Controls_All(dialog).Where(c => c.GetType() == typeof(ComboBox)).Cast<ComboBox>().ToList();
                ComboBox types = combos.FirstOrDefault(c => c.Items.Cast<object>().Any(i => i.ToString().StartsWith(type)));
                if (types == null) return false;
                types.SelectedIndex = types.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith(type));
                combos.First(c => c != types).Text = path;
                return Button_Click(dialog, "Open", "Save");
            };
        }

        /// <summary>An answer that clicks the dialog's button of that text (a message box's Yes, No, Cancel).</summary>
        public static Func<Form, bool> Press(string text)
        {
            return dialog => Button_Click(dialog, text);
        }

        private static bool Button_Click(Form dialog, params string[] texts)
        {
            Button button = Controls_All(dialog).OfType<Button>().FirstOrDefault(b => texts.Contains(b.Text.Replace("&", "")));
            if (button == null) return false;
            button.PerformClick();
            return true;
        }

        /// <summary>Runs the message loop until condition holds or the time is up; returns the condition.</summary>
        public static bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        public string Log
        {
            get { return File.Exists(Project.logFile) ? File.ReadAllText(Project.logFile) : ""; }
        }

        public DataGridView Grid(string name)
        {
            return (DataGridView)Form.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks a menu item, found by name through the menus as a user opens them.</summary>
        public void Click(string menuItem)
        {
            Func<ToolStripItemCollection, ToolStripMenuItem> find = null;
            find = items => items.OfType<ToolStripMenuItem>().Select(i => i.Name == menuItem ? i : find(i.DropDownItems)).FirstOrDefault(i => i != null);
            ToolStripMenuItem item = find(Form.MainMenuStrip.Items);
            for (ToolStripItem reach = item; reach != null; reach = reach.OwnerItem)
                Assert.True(reach.Enabled, reach.Name + " is disabled");
            item.PerformClick();
        }

        /// <summary>The grid's rows, but the new-row line, as column name -> text.</summary>
        public static List<Dictionary<string, string>> Rows(DataGridView dgv)
        {
            return dgv.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => dgv.Columns.Cast<DataGridViewColumn>().ToDictionary(c => c.Name, c => Convert.ToString(r.Cells[c.Index].Value, System.Globalization.CultureInfo.InvariantCulture)))
                .ToList();
        }

        /// <summary>Copies a stand-in folder of stubs/ into the test's folder, as destination.</summary>
        public string Stub(string stub, string destination)
        {
            string source = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(UI).Assembly.Location), "../../../../stubs", stub));
            string target = Path.Combine(Folder, destination);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = target + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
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
            // The "please wait" window runs on its own thread and closes itself once its job is done;
            // disposing it from this thread would leave that thread running.
            Until(() => !Application.OpenForms.Cast<Form>().Any(f => f.Text == "Please Wait..."));
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            Project.m_frmIXLERA = null;
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
