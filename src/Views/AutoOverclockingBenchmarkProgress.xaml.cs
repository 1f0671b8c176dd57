/*
 * Loads the XAML of a progress view that the module adds to "EntireRegion" only in the
 * overclocking path.
 */
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingBenchmarkProgress.xaml
    /// </summary>
    public partial class AutoOverclockingBenchmarkProgress : UserControl
    {
        public AutoOverclockingBenchmarkProgress()
        {
            InitializeComponent();
        }
    }
}
