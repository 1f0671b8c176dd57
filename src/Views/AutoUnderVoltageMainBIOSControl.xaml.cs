using IXVEVO.Valvara.AutoOverclockingModule.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoUnderVoltageMainBIOSControl.xaml
    /// </summary>
    public partial class AutoUnderVoltageMainBIOSControl : UserControl
    {
        private readonly AutoUnderVoltageMainBIOSControlViewModel _viewModel;

        /// <summary>
        /// The firmware undervolting control, registered with OCMainContentRegion for the VBS
        /// view: an on/off toggle, the "what is undervolting" header, the slider and the results.
        /// </summary>
        public AutoUnderVoltageMainBIOSControl(AutoUnderVoltageMainBIOSControlViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            whatIsInfoTextBlock.Text = Properties.Resources.Text_Undervolting_WhatIs_Info;
            whatIsButton.Content = Properties.Resources.Text_Undervolting_WhatIs;
            enableCheckBox.Content = Properties.Resources.Text_Undervolting_Enable;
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
