using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingPresetControl.xaml
    /// </summary>
    public partial class AutoOverclockingPresetControl : UserControl
    {
        /// <summary>
        /// Registered with OCMainContentRegion in both feature sets; the Preset tab navigates to it.
        /// </summary>
        public AutoOverclockingPresetControl()
        {
            InitializeComponent();
        }
    }
}
