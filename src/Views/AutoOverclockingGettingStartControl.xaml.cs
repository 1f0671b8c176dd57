/*
 * Loads the XAML of a view registered with "FeatureRegion" next to AutoOverclockingControl in the
 * overclocking path.
 */
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingGettingStartControl.xaml
    /// </summary>
    public partial class AutoOverclockingGettingStartControl : UserControl
    {
        public AutoOverclockingGettingStartControl()
        {
            InitializeComponent();
        }
    }
}
