/*
 * Loads the XAML of the view the module registers with "FeatureRegion" in the overclocking path.
 */
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingControl.xaml
    /// </summary>
    public partial class AutoOverclockingControl : UserControl
    {
        public AutoOverclockingControl()
        {
            InitializeComponent();
        }
    }
}
