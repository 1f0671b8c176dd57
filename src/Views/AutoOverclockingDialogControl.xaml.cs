/*
 * Dialog code-behind that derives from ScaledDialog; its constructor only loads the XAML markup.
 */
using IXVEVO.Valvara.Core.Common.DPI;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingDialogControl.xaml
    /// </summary>
    public partial class AutoOverclockingDialogControl : ScaledDialog
    {
        public AutoOverclockingDialogControl()
        {
            InitializeComponent();
        }
    }
}
