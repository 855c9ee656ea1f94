using System.Windows.Forms;

namespace DBCodeBuilder.UI
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public partial class Info : Form
    {
        public Info()
        {
            InitializeComponent();
            lblName.Text = Application.ProductName;
            lblVersion.Text = "Version " + Application.ProductVersion;
        }
    }
}
