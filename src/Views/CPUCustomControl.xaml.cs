using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for CPUCustomControl.xaml
    /// </summary>
    public partial class CPUCustomControl : UserControl
    {
        /// <summary>
        /// Registered with SettingInfoRegion only on overclocking hardware.
        /// </summary>
        public CPUCustomControl()
        {
            InitializeComponent();
        }
    }
}
