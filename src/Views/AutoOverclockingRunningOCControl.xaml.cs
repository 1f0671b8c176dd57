using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingRunningOCControl.xaml
    /// </summary>
    public partial class AutoOverclockingRunningOCControl : UserControl
    {
        /// <summary>
        /// Added by name to EntireRegion on every start, whichever feature set is shown.
        /// </summary>
        public AutoOverclockingRunningOCControl()
        {
            InitializeComponent();
        }
    }
}
