/*
 * Adapts the undervolting main control for the BIOS view by adding a closable info header and an
 * on/off toggle. After the base control loads and reports itself initialised, a nonzero first
 * slider value turns the toggle on and the custom slider control is shown. Switching the toggle
 * off can open a confirmation view in the entire-window region, whose callback either writes a
 * zero offset to the hardware or restores the toggle.
 */
namespace IXVEVO.Valvara.AutoOverclockingModule.ViewModels
{
    using IXVEVO.Valvara.AutoOverclockingModule.Enums;
    using IXVEVO.Valvara.AutoOverclockingModule.Models;
    using IXVEVO.Valvara.AutoOverclockingModule.Properties;
    using IXVEVO.Valvara.Core.UI.Common.Models;
    using Prism.Commands;
    using Prism.Regions;
    using System.Windows;

    public class AutoUnderVoltageMainBIOSControlViewModel : AutoUnderVoltageMainControlViewModel
    {
        public IMenuItem WhatisUVHeader { get; set; }

        public AutoUnderVoltageMainBIOSControlViewModel(IAutoOverclockingControlModel cpuModel, IRegionManager regionManager) : base(cpuModel, regionManager)
        {
            // The header starts hidden; the info click shows it and its own command hides it
            // again.
            WhatisUVHeader = new MenuItem
            {
                MenuName = Core.UI.Common.Properties.Resources.Text_INFO,
                MenuData = @"/IXVEVO.Valvara.Core.UI.Common;component/Assets/icon_sys_optimizer_info.png",
                MenuImage = @"/IXVEVO.Valvara.AutoOverclockingModule;component/Assets/icon_close_dark@3x.png",
                MenuAutomationId = "UndervoltingWhatIsUndervoltingXButton",
                MenuCommand = new DelegateCommand<string>(OnWhatIsUndervoltingClose),
                MenuVisibility = false
            };
        }

        /// <summary>
        /// Gets the firmware test mask, which covers this control while it tests.
        /// </summary>
        protected override string TestMaskName => "UnderVoltageTestMaskBIOS";

        protected override void OnWhatIsUndervoltingClick(string obj)
        {
            WhatisUVHeader.MenuVisibility = true;
        }

        private void OnWhatIsUndervoltingClose(string obj)
        {
            WhatisUVHeader.MenuVisibility = false;
        }

        protected override void OnMainControlLoaded(RoutedEventArgs obj)
        {
            base.OnMainControlLoaded(obj);

            // Nothing below runs while the base class's isUVMainControlInited is still false.
            if (!isUVMainControlInited)
                return;

            // Turning the toggle on from off asks nothing, so loading never opens the confirmation
            // view.
            if (VoltageCustomControl.SliderVM_1.CurrentValue != 0)
                IsUndervoltingEnable = true;

            if (!VoltageCustomControl.IsCustomVisible)
                SetCustomSliderControl(true, true);
        }

        private bool _isUndervoltingEnable;
        
        public bool IsUndervoltingEnable
        {
            get { return _isUndervoltingEnable; }
            set {
                var currentProfile = _model.GetCurrentProfile();
                // Only an on-to-off change while the profile's core voltage is nonzero asks for
                // confirmation. The toggle goes off while the dialog asks, and its answer puts it
                // back on or leaves it off. Turning on, or turning off when the voltage is zero,
                // asks nothing.
                if (_isUndervoltingEnable && value == !_isUndervoltingEnable && currentProfile.CoreVoltage != 0)
                {
                    NavigationParameters navigationParameters = new NavigationParameters();
                    EntireViewParameter callbackParameter = new EntireViewParameter(ButtonActionEventHandler);

                    navigationParameters.Add("CallbackParameter", callbackParameter);
                    navigationParameters.Add("AutoOverclockingConfirmOCControl", "AutoUnderVoltageMainBIOSControl");
                    // The target toggle value becomes a parameter key, "False" when switching off.
                    navigationParameters.Add(value.ToString(), 0);

                    _regionManager.RequestNavigate("EntireRegion", "AutoOverclockingConfirmOCControl", navigationParameters);
                }

                SetProperty(ref _isUndervoltingEnable, value);
            }
        }

        /// <summary>
        /// APPLY writes a zero offset and blocks on the result: success leaves the toggle off,
        /// failure turns it back on. CANCEL also turns it back on. Turning it on never reopens the
        /// confirmation view.
        /// </summary>
        private void ButtonActionEventHandler(ButtonActions act, object obj)
        {
            switch (act)
            {
                case ButtonActions.APPLY:

                    if (_model.SetUndervoltingToHW(0).Result)
                    {
                        return;
                    }
                    else
                    {
                        IsUndervoltingEnable = true;
                    }

                    break;
                case ButtonActions.CANCEL:
                    IsUndervoltingEnable = true;
                    break;
                default:
                    break;
            }
        }
    }
}
