using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingMemoryControl.xaml
    /// </summary>
    public partial class AutoOverclockingMemoryControl : UserControl
    {
        /// <summary>
        /// Registered with OCMainContentRegion only on overclocking hardware.
        /// </summary>
        public AutoOverclockingMemoryControl()
        {
            InitializeComponent();
        }
    }
}
