using System.Collections;
using System.Windows.Forms;

namespace ixlera
{
    /// <summary>Lets the user pick one of a list of items.</summary>
    public partial class frmCombobox : Form
    {
        /// <summary>The text of the chosen item.</summary>
        public string selection = "";

        public frmCombobox(string title, string prompt, ArrayList items)
        {
            InitializeComponent();
            Text = title;
            lblPrompt.Text = prompt;
            cbxList.Items.AddRange(items.ToArray());
            if (cbxList.Items.Count > 0) cbxList.SelectedIndex = 0;
            FormClosing += delegate { selection = cbxList.Text; };
        }
    }
}
