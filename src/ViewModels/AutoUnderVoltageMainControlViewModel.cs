namespace IXVEVO.Valvara.AutoOverclockingModule.ViewModels
{
    using System;
    using IXVEVO.Valvara.AutoOverclockingModule.Enums;
    using IXVEVO.Valvara.AutoOverclockingModule.Models;
    using IXVEVO.Valvara.Core.Common.Events;
    using Prism.Commands;
    using Prism.Mvvm;
    using Prism.Regions;
    using System.Windows;

    /// <summary>
    /// View model of the main undervolting control: the offset slider, the live values and the
    /// test run, which it covers with its test mask in EntireRegion.
    /// </summary>
    public class AutoUnderVoltageMainControlViewModel : BindableBase
    {
        /// <summary>
        /// The model that the offset is applied and read through.
        /// </summary>
        protected IAutoOverclockingControlModel _model;

        /// <summary>
        /// The region manager that opens the test mask and the confirm view.
        /// </summary>
        protected IRegionManager _regionManager;

        /// <summary>
        /// Set once the slider holds the current profile's offset.
        /// </summary>
        protected bool isUVMainControlInited;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoUnderVoltageMainControlViewModel"/> class.
        /// </summary>
        public AutoUnderVoltageMainControlViewModel(IAutoOverclockingControlModel cpuModel, IRegionManager regionManager)
        {
            _model = cpuModel;
            _regionManager = regionManager;

            VoltageCustomControl = new VoltageCustomControlViewModel();
            VoltageCustomControl.SliderVM_1.ValueChanged = OnSliderValueChanged;
            UnderVoltageInfo = new UnderVoltageInfoControlViewModel(cpuModel);

            MainControlLoadedCommand = new DelegateCommand<RoutedEventArgs>(OnMainControlLoaded);
            WhatIsUndervoltingCommand = new DelegateCommand<string>(OnWhatIsUndervoltingClick);
            RunTestCommand = new DelegateCommand<string>(OnRunTestClick);

            OverclockingIntelEvent<OCEvtStruct>.Instance.Subscribe(OnOverclockingEvent);
        }

        /// <summary>
        /// Gets the name of the test mask in EntireRegion that covers this control while it tests.
        /// </summary>
        protected virtual string TestMaskName => "UnderVoltageTestMask";

        /// <summary>
        /// Gets the custom voltage control; its slider holds the offset in millivolts.
        /// </summary>
        public VoltageCustomControlViewModel VoltageCustomControl { get; }

        /// <summary>
        /// Gets the view model of the live values and test results that the view shows.
        /// </summary>
        public UnderVoltageInfoControlViewModel UnderVoltageInfo { get; }

        /// <summary>
        /// Gets the command that the view runs when it has loaded.
        /// </summary>
        public DelegateCommand<RoutedEventArgs> MainControlLoadedCommand { get; }

        /// <summary>
        /// Gets the command of the "what is undervolting" button.
        /// </summary>
        public DelegateCommand<string> WhatIsUndervoltingCommand { get; }

        /// <summary>
        /// Gets the command that runs the undervolting test.
        /// </summary>
        public DelegateCommand<string> RunTestCommand { get; }

        /// <summary>
        /// Shows or hides the custom control and lets its slider move or not.
        /// </summary>
        protected void SetCustomSliderControl(bool isCustomVisible, bool isSliderEnabled)
        {
            VoltageCustomControl.IsCustomVisible = isCustomVisible;
            VoltageCustomControl.SliderVM_1.IsEnabled = isSliderEnabled;
        }

        /// <summary>
        /// Reads the current profile's offset into the slider, then marks the control initialized.
        /// </summary>
        protected virtual void OnMainControlLoaded(RoutedEventArgs obj)
        {
            isUVMainControlInited = false;
            VoltageCustomControl.SliderVM_1.CurrentValue = (decimal)_model.GetCurrentProfile().CoreVoltage * 1000;
            isUVMainControlInited = true;
        }

        /// <summary>
        /// Answers the "what is undervolting" button; the plain control shows nothing more.
        /// </summary>
        protected virtual void OnWhatIsUndervoltingClick(string obj)
        {
        }

        private void OnSliderValueChanged(decimal millivolts)
        {
            if (isUVMainControlInited)
                _model.SetUndervoltingToHW(millivolts);
        }

        private void OnRunTestClick(string obj)
        {
            var parameters = new NavigationParameters();
            parameters.Add("CallbackParameter", new EntireViewParameter(OnTestMaskAction));
            _regionManager.RequestNavigate("EntireRegion", TestMaskName, parameters);
            UnderVoltageInfo.StartRunTest();
        }

        private void OnTestMaskAction(ButtonActions action, object obj)
        {
            if (action == ButtonActions.CANCEL)
                UnderVoltageInfo.StopRunTest();
        }

        private void OnOverclockingEvent(OCEvtStruct evt)
        {
            if (evt.ocEvtEnum != BenchmarkEnum.BenchmarkComplete)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var region = _regionManager.Regions["EntireRegion"];
                region?.Deactivate(region.GetView(TestMaskName));
            }));
        }
    }
}
