/*
 * Code-behind whose only logic is loading the benchmark control's XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingBenchmarkControl.xaml
    /// </summary>
    public partial class AutoOverclockingBenchmarkControl : UserControl
    {
        public AutoOverclockingBenchmarkControl()
        {
            InitializeComponent();
        }
    }
}
