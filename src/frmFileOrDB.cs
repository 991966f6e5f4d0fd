using System.Windows.Forms;

namespace ixlera
{
    /// <summary>Asks whether to use a file (OK) or the database (Yes).</summary>
    public partial class frmFileOrDB : Form
    {
        public frmFileOrDB()
        {
            InitializeComponent();
        }
    }
}
