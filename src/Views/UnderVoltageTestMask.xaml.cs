using IXVEVO.Valvara.AutoOverclockingModule.Enums;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for UnderVoltageTestMask.xaml
    /// </summary>
    public partial class UnderVoltageTestMask : UserControl
    {
        private readonly EntireViewAnswer _answer;

        /// <summary>
        /// The cover over the undervolting control while its test runs, added by name to
        /// EntireRegion; its data context keeps what the navigation hands it, and Stop answers CANCEL.
        /// </summary>
        public UnderVoltageTestMask()
        {
            InitializeComponent();
            _answer = new EntireViewAnswer(this);
            DataContext = _answer;
            messageTextBlock.Text = Properties.Resources.Text_Undervolting_Test_Running;
            stopButton.Content = Properties.Resources.Text_Stop;
        }

        private void OnStopClick(object sender, RoutedEventArgs e)
        {
            _answer.Answer(ButtonActions.CANCEL);
        }
    }
}
