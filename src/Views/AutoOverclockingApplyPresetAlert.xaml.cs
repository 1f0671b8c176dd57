/*
 * Loads the alert's XAML markup and then fixes the control's size at 1200 by 776 units.
 */
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingApplyPresetAlert.xaml
    /// </summary>
    public partial class AutoOverclockingApplyPresetAlert : UserControl
    {
        public AutoOverclockingApplyPresetAlert()
        {
            InitializeComponent();
            // The size is set after InitializeComponent, so it replaces any Width or Height
            // declared in the XAML.
            this.Width = 1200;
            this.Height = 776;
        }
    }
}
