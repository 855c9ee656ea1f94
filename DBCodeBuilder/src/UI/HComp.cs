using System.ComponentModel;
using System.Windows.Forms;

namespace DBCodeBuilder.UI
{
    /// <summary>
    /// Base of the program's user controls.
    /// </summary>
    public class HComp : UserControl
    {
        /// <summary>
        /// True while the control is hosted by a forms designer rather than the running program.
        /// </summary>
        protected bool IsDesignMode
        {
            get { return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }
    }
}
