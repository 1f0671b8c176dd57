using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingConfirmOCControl.xaml
    /// </summary>
    public partial class AutoOverclockingConfirmOCControl : UserControl
    {
        /// <summary>
        /// Added to EntireRegion on every start, whichever feature set is shown.
        /// </summary>
        public AutoOverclockingConfirmOCControl()
        {
            InitializeComponent();
        }
    }
}
