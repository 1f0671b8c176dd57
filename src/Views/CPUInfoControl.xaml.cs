using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for CPUInfoControl.xaml
    /// </summary>
    public partial class CPUInfoControl : UserControl
    {
        /// <summary>
        /// Registered with SettingInfoRegion after CPUCustomControl, only on overclocking hardware.
        /// </summary>
        public CPUInfoControl()
        {
            InitializeComponent();
        }
    }
}
