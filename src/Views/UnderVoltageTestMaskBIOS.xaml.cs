using IXVEVO.Valvara.AutoOverclockingModule.Enums;
using Prism.Regions;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for UnderVoltageTestMaskBIOS.xaml
    /// </summary>
    public partial class UnderVoltageTestMaskBIOS : UserControl, INavigationAware
    {
        private readonly EntireViewAnswer _answer;

        /// <summary>
        /// The cover over the firmware undervolting control while its test runs, added by name to
        /// EntireRegion; Stop answers CANCEL.
        /// </summary>
        public UnderVoltageTestMaskBIOS()
        {
            InitializeComponent();
            _answer = new EntireViewAnswer(this);
            messageTextBlock.Text = Properties.Resources.Text_Undervolting_Test_Running;
            stopButton.Content = Properties.Resources.Text_Stop;
        }

        /// <inheritdoc/>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <inheritdoc/>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _answer.Read(navigationContext);
        }

        /// <inheritdoc/>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        private void OnStopClick(object sender, RoutedEventArgs e)
        {
            _answer.Answer(ButtonActions.CANCEL);
        }
    }
}
