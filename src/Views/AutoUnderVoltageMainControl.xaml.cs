using IXVEVO.Valvara.AutoOverclockingModule.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoUnderVoltageMainControl.xaml
    /// </summary>
    public partial class AutoUnderVoltageMainControl : UserControl
    {
        private readonly AutoUnderVoltageMainControlViewModel _viewModel;

        /// <summary>
        /// The plain undervolting control, registered with OCMainContentRegion; it shows the live
        /// values and results of the view model's info part.
        /// </summary>
        public AutoUnderVoltageMainControl(AutoUnderVoltageMainControlViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            offsetTextBlock.Text = Properties.Resources.Text_Undervolting_Offset;
            runTestButton.Content = Properties.Resources.Text_Undervolting_RunTest;
            infoHost.Content = new UnderVoltageInfoControl(viewModel.UnderVoltageInfo);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _viewModel.MainControlLoadedCommand.Execute(e);
        }
    }
}
