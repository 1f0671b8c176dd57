using IXVEVO.Valvara.AutoOverclockingModule.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for UnderVoltageInfoControl.xaml
    /// </summary>
    public partial class UnderVoltageInfoControl : UserControl
    {
        private readonly UnderVoltageInfoControlViewModel _viewModel;

        /// <summary>
        /// The live values, test progress, history and results, shown by the main undervolting
        /// controls; the monitor samples while this view is loaded.
        /// </summary>
        public UnderVoltageInfoControl(UnderVoltageInfoControlViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            historyTextBlock.Text = Properties.Resources.Text_Undervolting_History;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!_viewModel.MonitorWorker.IsBusy)
                _viewModel.MonitorWorker.RunWorkerAsync();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _viewModel.MonitorWorker.CancelAsync();
        }

        private void OnHistoryMouseEnter(object sender, MouseEventArgs e)
        {
            _viewModel.IsMouseOverLine = true;
        }

        private void OnHistoryMouseLeave(object sender, MouseEventArgs e)
        {
            _viewModel.IsMouseOverLine = false;
        }
    }
}
