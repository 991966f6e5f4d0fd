using System.Collections;
using System.Windows.Forms;

namespace ixlera
{
    /// <summary>Lets the user pick one or more of a list of items.</summary>
    public partial class frmListbox : Form
    {
        /// <summary>The texts of the chosen items, once the dialog is closed with OK.</summary>
        public ArrayList selection = new ArrayList();

        public frmListbox(string title, string prompt, ArrayList items)
        {
            InitializeComponent();
            Text = title;
            lblPrompt.Text = prompt;
            lbxList.Items.AddRange(items.ToArray());
            FormClosing += delegate
            {
                foreach (object item in lbxList.SelectedItems) selection.Add(item.ToString());
            };
        }
    }
}
