using IXVEVO.Valvara.AutoOverclockingModule.ViewModels;
using System.ComponentModel;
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
        /// controls; the monitor samples while this view is loaded, and starts again when it ends
        /// after the view came back before the cancel took effect.
        /// </summary>
        public UnderVoltageInfoControl(UnderVoltageInfoControlViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            historyTextBlock.Text = Properties.Resources.Text_Undervolting_History;
            viewModel.MonitorWorker.RunWorkerCompleted += OnMonitorCompleted;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!_viewModel.MonitorWorker.IsBusy)
                _viewModel.MonitorWorker.RunWorkerAsync();
        }

        private void OnMonitorCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsLoaded)
                OnLoaded(sender, null);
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
