/*
 * Code-behind of a XAML user control whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingTutorialControl.xaml
    /// </summary>
    public partial class AutoOverclockingTutorialControl : UserControl
    {
        public AutoOverclockingTutorialControl()
        {
            // Creates the elements that the XAML declares, or the control stays empty.
            InitializeComponent();
        }
    }
}
