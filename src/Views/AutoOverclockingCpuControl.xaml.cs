/*
 * Loads the CPU view's XAML and fixes its size at 1200 by 776 units; the module registers it in
 * "OCMainContentRegion".
 */
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingCpuControl.xaml
    /// </summary>
    public partial class AutoOverclockingCpuControl : UserControl
    {
        public AutoOverclockingCpuControl()
        {
            InitializeComponent();
            this.Width = 1200;
            this.Height = 776;
        }
    }
}
