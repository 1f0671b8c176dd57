/*
 * Loads the XAML of the preset-creation view, which the module adds to "EntireRegion" in both
 * paths.
 */
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingCreatePreset.xaml
    /// </summary>
    public partial class AutoOverclockingCreatePreset : UserControl
    {
        public AutoOverclockingCreatePreset()
        {
            InitializeComponent();
        }
    }
}
