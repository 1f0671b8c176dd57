using IXVEVO.Valvara.AutoOverclockingModule.ViewModels;
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoUnderVoltageControl.xaml
    /// </summary>
    public partial class AutoUnderVoltageControl : UserControl
    {
        /// <summary>
        /// The undervolting page, registered with FeatureRegion without the overclocking chipset;
        /// its view model gates the page when the host navigates to it.
        /// </summary>
        public AutoUnderVoltageControl(AutoUnderVoltageControlViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            loadingTextBlock.Text = Properties.Resources.Text_Undervolting_Loading;
            sanityTextBlock.Text = Properties.Resources.Text_Undervolting_Sanity;
            outdatedTextBlock.Text = Properties.Resources.Text_Undervolting_BIOS_Outdated;
            memoryIntegrityTextBlock.Text = Properties.Resources.Text_Undervolting_MemoryIntegrity;
            moreInfoTextBlock.Text = Properties.Resources.Text_Undervolting_MoreInfo;
        }
    }
}
