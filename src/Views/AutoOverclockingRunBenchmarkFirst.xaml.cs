/*
 * XAML user control code-behind that only loads its markup and sets no data context.
 */
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingRunBenchmarkFirst.xaml
    /// </summary>
    public partial class AutoOverclockingRunBenchmarkFirst : UserControl
    {
        public AutoOverclockingRunBenchmarkFirst()
        {
            // Builds the elements declared in the matching XAML.
            InitializeComponent();
        }
    }
}
