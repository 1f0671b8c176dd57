/*
 * Drives the undervolting page: the constructor builds the menus, a per-device table of BIOS
 * requirements and the BIOS download link, and subscribes to driver-detection events. Each
 * navigation to the page runs a sanity check. Once driver detection has finished and support is
 * confirmed, it publishes the top menu, sends analytics, queries the firmware over WMI and shows a
 * panel for the resulting state. The isUnderVoltingActive flag, set on navigation to the page and
 * cleared on navigation away, gates the detection handler, while isUndervoltingInited records that
 * support was confirmed once. The firmware check's outcome is also written to a per-user registry
 * value.
 */
namespace IXVEVO.Valvara.AutoOverclockingModule.ViewModels
{
    using Prism.Commands;
    using Prism.Mvvm;
    using Prism.Regions;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System;
    using System.Linq;
    using IXVEVO.Valvara.AutoOverclockingModule.Models;
    using IXVEVO.Valvara.Core.Model.Device.Models;
    using IXVEVO.Valvara.Core.UI.Common.Models;
    using System.Windows;
    using IXVEVO.Valvara.AutoOverclockingModule.Properties;
    using IXVEVO.Valvara.Core.UI.Common.Utilities;
    using IXVEVO.Valvara.Core.UI.Common.ViewModels;
    using IXVEVO.Valvara.Core.Analytics;
    using Microsoft.Win32;
    using IXVEVO.Valvara.Core.UI.Common.Events;
    using System.Diagnostics;
    using IXVEVO.Valvara.Core.Common.Events;
    using IXVEVO.Valvara.Core.Common.MessageHook.Stuct;
    using IXVEVO.Valvara.Core.Common;
    using IXVEVO.Valvara.Core.Common.Utilities;
    using IXVEVO.Valvara.Core.Common.WMI;
    using System.Threading.Tasks;
    using Hp.Bridge.Client.SDKs.WMISDK;
    using Newtonsoft.Json.Linq;
    using IXVEVO.Valvara.Core.Common.IntelSDK.Models;
    using IXVEVO.Valvara.Core.Common.Extensions;
    using DeviceType = IXVEVO.Valvara.Core.Model.Device.Models.DeviceEnums.DeviceType;

    /// <summary>
    /// Implements INavigationAware so Prism calls OnNavigatedTo and OnNavigatedFrom as the page is
    /// shown and left; IsNavigationTarget returning true lets the region reuse this instance.
    /// </summary>
    public class AutoUnderVoltageControlViewModel : BindableBase, INavigationAware
    {
        protected IRegionManager _regionManager;
        protected IAutoOverclockingControlModel _model;
        /// <summary>
        /// Set only after OnDriverDetectEvent passes the XTU and OC-support checks; while it is
        /// false, each visit to the page reruns the detection handler manually.
        /// </summary>
        private bool isUndervoltingInited = false;
        /// <summary>
        /// True between OnNavigatedTo and OnNavigatedFrom; a driver event arriving while the page
        /// is not shown only hides the loading indicator.
        /// </summary>
        private bool isUnderVoltingActive = false;

        public StartupSanityCheckControlViewModel SanityCheckVM { get; set; }

        public AutoUnderVoltageControlViewModel(IRegionManager regionManager, IAutoOverclockingControlModel cpuModel)
        {
            // The loading indicator stays on until the first driver-detection event or manual
            // check, whichever page is active.
            OCCLoadGifVisible = true;
            // Detection can finish after construction, so the handler both completes
            // initialisation and re-enters OnNavigatedTo when the page is shown.
            ValvaraPubSubEventBase<DriverDetectEvent, DriverDetecInfo>.Instance.Subscribe(OnDriverDetectEvent);

            MSFTMemoryIntegrity = new MSFTMemoryIntegrityVM();
            // The memory-integrity menu follows the VBS state read at construction;
            // OnDriverDetectEvent hides it later for the BIOS view.
            MSFTMemoryIntegrity.MenuVisibility = UtilitySingleton.Instance.IsVBSEnable;
            _regionManager = regionManager;
            _model = cpuModel;
            SanityCheckVM = new StartupSanityCheckControlViewModel();

            // Runs after _model is assigned because GetTopNavMenuCollection asks the model for the
            // GUI view; the collection is null for the BIOS view.
            TopNavMenuCollection = GetTopNavMenuCollection();
            // Maps a device type to its platform cycles; each entry lists the system IDs it
            // covers, a minimum BIOS version and a download link. CheckBIOSMinVersion takes the
            // first entry whose ID list contains this system's ID, so an ID listed twice under one
            // device type uses only its first entry.
            _platformDict = new Dictionary<DeviceType, List<PlatformInfo>>
            {
                {
                    DeviceType.IceLakeUSkuOrg ,
                    new List<PlatformInfo>
                    {
                        new PlatformInfo()
                        {
                            Cycle = PlatformCycle.Platform19C1 ,
                            DetailInfo = new PlatformDetailInfo{ MinBIOSVer = "F.33", UndervoltingBIOS ="https://ftp.vendor.example/pub/softpaq/sp110001-110500/sp110185.exe",SSIDList = new string[] {"8600","8601","8602","8605","8606"} }
                        },
                        new PlatformInfo()
                        {
                            Cycle = PlatformCycle.Platform20C1 ,
                            DetailInfo = new PlatformDetailInfo{ MinBIOSVer = "F.15", UndervoltingBIOS ="https://ftp.vendor.example/pub/softpaq/sp110001-110500/sp110184.exe",SSIDList = new string[] {"8607","8746","8747","8749","874A"} }
                        }
                    }
	            },
                {
                    DeviceType.Hybrid,
                    new List<PlatformInfo>
                    {
                        new PlatformInfo()
                        {
                        Cycle = PlatformCycle.Platform19C1 ,
                        DetailInfo = new PlatformDetailInfo{ MinBIOSVer = "F.33", UndervoltingBIOS ="https://ftp.vendor.example/pub/softpaq/sp110001-110500/sp110185.exe",SSIDList = new string[] {"8603","8604"} }
                        },
                        new PlatformInfo()
                        {
                        Cycle = PlatformCycle.Platform20C1 ,
                        DetailInfo = new PlatformDetailInfo{ MinBIOSVer = "F.15", UndervoltingBIOS ="https://ftp.vendor.example/pub/softpaq/sp110001-110500/sp110184.exe",SSIDList = new string[] {"8748"} }
                        }
                    }
                },
                {
                    DeviceType.HighTGP_EC,
                    new List<PlatformInfo>
                    {
                        new PlatformInfo()
                        {
                            Cycle = PlatformCycle.Platform20C1 ,
                            DetailInfo = new PlatformDetailInfo{ MinBIOSVer = "F.06", UndervoltingBIOS ="https://ftp.vendor.example/pub/softpaq/sp110001-110500/sp110270.exe",SSIDList = new string[] {"878A","878B","878C"} }
                        }
                    }
                }
            };

            IntelSGXImage = new MenuItem { MenuImage = "/IXVEVO.Valvara.AutoOverclockingModule;component/Assets/icon_intel sgx@3x.png" };
            // Built after _platformDict, which it reads; the result becomes the target that
            // HyperlinkClickCommand opens for the BIOS check item.
            var data = _model.GetBIOSDownloadLink(_platformDict, DeviceModel.DeviceType, DeviceModel.ThisSystemID);
            BIOSCheckItem = new MenuItem { MenuName = Resources.Text_Undervolting_Check_BIOS, MenuData = data, MenuCommand = HyperlinkClickCommand };

            MoreInfoURICollection = GetMoreInfoURI();
        }

        /// <summary>
        /// Decides whether the page can show content: an XTU3 view needs a supported XTU version,
        /// and every view needs OC support from the model, otherwise the sanity-check panel is
        /// shown and isUndervoltingInited stays false so the next visit retries. Called from the
        /// subscription and manually from OnNavigatedTo.
        /// </summary>
        private void OnDriverDetectEvent(DriverDetecInfo obj)
        {
            OCCLoadGifVisible = false;
            if (!isUnderVoltingActive)
                return;

            OCUVGUIView guiView = _model.GetOCUVGUIView();
            if (guiView == OCUVGUIView.XTU3)
            {  
                if (!DeviceLibSingletonModel.Instance.CheckXTUVersionSupport())
                {
                    this.SanityCheckVM.ControlVisibility = Visibility.Visible;
                    return;
                }
            }

            //检查UV页面应该看到内容
            if (!_model.IsIntelOCSupport(guiView))
            {
                this.SanityCheckVM.ControlVisibility = Visibility.Visible;
                return;
            }
            
            isUndervoltingInited = true;
            if (guiView == OCUVGUIView.Bios)
            {
                // The BIOS view hides the memory-integrity menu even when VBS is enabled.
                MSFTMemoryIntegrity.MenuVisibility = false;
            }

            this.LogInfo($" {nameof(OnDriverDetectEvent)}() Sender [{obj.EventSender}] Th [{obj.IsDriverDetectThreadRuning}]");

            // Re-navigation is queued on the UI dispatcher because the event may be raised off
            // that thread. Only the tab source triggers it, so the manual call from OnNavigatedTo,
            // which sends MANUAL, does not loop back into OnNavigatedTo.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (obj.EventSender==(uint)DriverDetectEvent.Source.OMENTAB)
                {
                    OnNavigatedTo(null);
                }
            }));
        }

        private ObservableCollection<IMenuItem> GetMoreInfoURI()
        {
            return new ObservableCollection<IMenuItem>
            {
                new MenuItem{ MenuName = Resources.Text_Undervolting_info_1,MenuData = "https://plundervolt.com/"
                    ,MenuCommand = HyperlinkClickCommand},
                new MenuItem{ MenuName = Resources.Text_Undervolting_info_2,MenuData = "https://software.intel.com/content/www/us/en/develop/topics/software-guard-extensions.html"
                    ,MenuCommand = HyperlinkClickCommand},
                new MenuItem{ MenuName = Resources.Text_Undervolting_info_3,MenuData = "https://www.intel.com/content/www/us/en/security-center/advisory/intel-sa-00289.html"
                    ,MenuCommand = HyperlinkClickCommand},
            };
        }

        /// <summary>
        /// Returns null for the BIOS view, so OnNavigatedTo then publishes null as the page's menu.
        /// </summary>
        private ObservableCollection<IMenuItem> GetTopNavMenuCollection()
        {
            if (_model.GetOCUVGUIView() == OCUVGUIView.Bios)
                return null;

            return new ObservableCollection<IMenuItem>
            {
                new MenuItem
                {
                    // MenuData carries the TopNavMenu name that OnTopNavMenuClick parses back into
                    // the enum.
                    MenuName = Core.UI.Common.Properties.Resources.Text_Cpu,
                    MenuImage = "/IXVEVO.Valvara.Core.UI.Common;component/Assets/ThirdMenu/icon_cpu_inactive@2x.png",
                    MenuImagePressed = "/IXVEVO.Valvara.Core.UI.Common;component/Assets/ThirdMenu/icon_cpu_active@2x.png",
                    MenuGroupName = "AutoUnderVoltage",
                    MenuStyle = Application.Current.Resources["TopNavMenuButtonStyle"] as Style,
                    MenuCommand = TopNavMenuClickCommand,
                    MenuData = TopNavMenu.UnderVoltage.ToString(),
                    MenuChecked = true,
                    MenuAutomationId="UndervoltingCpuTab"
                },
                new MenuItem
                {
                    MenuName = Resources.Text_Preset,
                    MenuImage = "/IXVEVO.Valvara.Core.UI.Common;component/Assets/ThirdMenu/icon_preset_inactive@2x.png",
                    MenuImagePressed = "/IXVEVO.Valvara.Core.UI.Common;component/Assets/ThirdMenu/icon_preset_active@2x.png",
                    MenuGroupName = "AutoUnderVoltage",
                    MenuStyle = Application.Current.Resources["TopNavMenuButtonStyle"] as Style,
                    MenuCommand = TopNavMenuClickCommand,
                    MenuData = TopNavMenu.Preset.ToString(),
                    MenuAutomationId="UndervoltingPresetTab"
                }
            };
        }

        private DelegateCommand<string> _topNavMenuClickCommand;
        /// <summary>
        /// Created on first read, so every menu item built in the constructor shares one command
        /// instance.
        /// </summary>
        public DelegateCommand<string> TopNavMenuClickCommand => _topNavMenuClickCommand ?? (_topNavMenuClickCommand = new DelegateCommand<string>(OnTopNavMenuClick));

        private DelegateCommand<string> _hyperlinkClickCommand;
        public DelegateCommand<string> HyperlinkClickCommand => _hyperlinkClickCommand ?? (_hyperlinkClickCommand = new DelegateCommand<string>(OnHyperlinkClick));

        private void OnHyperlinkClick(string obj)
        {
            // Opens the link target with the shell's default handler for it.
            Process.Start(new ProcessStartInfo(obj));
        }

        private void OnTopNavMenuClick(string obj)
        {
            // Enum.Parse throws for a string that names no TopNavMenu member.
            var menu = (TopNavMenu)Enum.Parse(typeof(TopNavMenu), obj);
            switch (menu)
            {
                case TopNavMenu.Preset:
                    _regionManager.RequestNavigate("OCMainContentRegion", "AutoOverclockingPresetControl");
                    break;
                case TopNavMenu.UnderVoltage:
                    var mainRegion = "AutoUnderVoltageMainControl";
                    // The BIOS view navigates to its own main control instead of the standard one.
                    if (_model.GetOCUVGUIView() == OCUVGUIView.Bios)
                        mainRegion = "AutoUnderVoltageMainBIOSControl";
                    _regionManager.RequestNavigate("OCMainContentRegion", mainRegion);
                    break;
            }
        }

        public IMenuItem BIOSCheckItem { get; set; }

        private bool _isWMINotReady = false;
        public bool IsWMINotReady
        {
            get { return _isWMINotReady; }
            set { SetProperty<bool>(ref _isWMINotReady, value); }
        }

        private bool _isBIOSNotReady = false;
        public bool IsBIOSNotReady 
        {
            get { return _isBIOSNotReady; }
            set { SetProperty<bool>(ref _isBIOSNotReady, value); }
        }

        public IMenuItem IntelSGXImage { get; set; }

        public MSFTMemoryIntegrityVM MSFTMemoryIntegrity { get; set; }

        private string _wmiCheckMessage;
        public string WMICheckMessage
        {
            get { return _wmiCheckMessage; }
            set { SetProperty<string>(ref _wmiCheckMessage, value); }
        }

        private Dictionary<DeviceType, List<PlatformInfo>> _platformDict;

        /// <summary>
        /// Returns true when the device type is not in the table, when no entry lists this system
        /// ID, or when the version starts with "B". Otherwise it compares ordinally, ignoring case:
        /// against a minimum of "F.33", "F.40" passes and "F.15" fails; an empty version returns
        /// false.
        /// </summary>
        private bool CheckBIOSMinVersion()
        {
            if (!_platformDict.ContainsKey(DeviceModel.DeviceType))
                return true;

            bool ret = false;
            var version = ValvaraSMBiosHelper.BIOSVersion;
            var platformInfo = _platformDict[DeviceModel.DeviceType].FirstOrDefault(x => x.DetailInfo.SSIDList.Contains(DeviceModel.ThisSystemID));

            if (platformInfo == null || version.StartsWith("B"))
            {
                return true;
            }
            string minVersion = platformInfo.DetailInfo.MinBIOSVer;
            if (!string.IsNullOrEmpty(version))
                ret = string.Compare(version, minVersion, StringComparison.OrdinalIgnoreCase) >= 0;


            return ret;
        }

        /// <summary>
        /// Any failure, whether the BIOS is below its minimum, WMI returns nothing, returnCode is
        /// nonzero, or an exception is thrown, yields WMINotReady. A first data byte of 1 yields
        /// IntelSGXEnabled; anything else is success.
        /// </summary>
        private BIOSCheckState GetBIOSState()
        {
            var ret = BIOSCheckState.WMINotReady;
            try
            {
                if (!CheckBIOSMinVersion())
                    return ret;

                // Requests four bytes of firmware data; only the first is tested below.
                var res = ExecuteBIOSWmiCommand(131080, 48, 0, new byte[1], 4);
                if (res == null)
                {
                    this.LogInfo(" WMI get NULL");
                    return ret;
                }
                var returnCode = res["returnCode"].ToObject<int>();
                if (returnCode != 0)
                {
                    this.LogInfo($" WMI get fail code {returnCode}");
                    return ret;
                }

                byte[] data = res["returnData"].ToObject<byte[]>();
                // Fewer than four returned bytes throw here and fall into the catch, giving
                // WMINotReady.
                this.LogInfo($" WMI Data {data[0]}|{data[1]}|{data[2]}|{data[3]}");

                if (1 == data[0])
                {
                    return BIOSCheckState.IntelSGXEnabled;
                }
            }
            catch (Exception re)
            {
                this.LogError(" WMI exception " + re.Message);
                return ret;
            }
            return BIOSCheckState.BIOSCheckSuccess;
        }

        /// <summary>
        /// Runs the async WMI call on a thread-pool task and blocks on Result, so the caller gets a
        /// synchronous value; an exception inside the call becomes a null return.
        /// </summary>
        private JObject ExecuteBIOSWmiCommand(int cmd, int cmdType, int bufSize, byte[] inData, int outDataLength)
        {
            var task = Task.Run(async () =>
            {
                try
                {
                    return await WMIHelper.ExecuteBiosWmiCommandAsync(cmd, cmdType, bufSize, inData, outDataLength);
                }
                catch (Exception)
                {
                    return null;
                }
            });
            return task.Result;
        }

        public ObservableCollection<IMenuItem> MoreInfoURICollection { get; set; }

        public ObservableCollection<IMenuItem> TopNavMenuCollection { get; set; }
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Clears the active flag so later driver events only hide the loader, and publishes null
        /// on the same event OnNavigatedTo uses for this page's menu.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            isUnderVoltingActive = false;
            Mediator.EventAggregator.GetEvent<ThirdMenuChange>().Publish(null);
        }

        private bool _oCCLoadGifVisible;

        public bool OCCLoadGifVisible
        {
            get { return _oCCLoadGifVisible; }
            set { SetProperty(ref _oCCLoadGifVisible, value); }
        }


        /// <summary>
        /// Sequence: mark active, run the sanity check, wait out a running driver check, run
        /// detection once if not yet initialised, stop if the sanity panel is visible, then publish
        /// the menu, send analytics, check the BIOS and record the result.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {          
            isUnderVoltingActive = true;
            // Runs first because its ControlVisibility result is read further down.
            SanityCheckUtilities.RunSanityCheck(SanityCheckVM);
            //如果驱动检查进程尚未执行完成则暂时不做下一步检查。
            if (!BaseDriverDetection.IsDriverCheckThreadRuning)
            {
                //如果没有初始化则执行一次。当驱动检查已经执行过一次，并未检查到可用驱动或者检查发生Crash情况，进行重新检查。
                if (!isUndervoltingInited)
                    OnDriverDetectEvent(new DriverDetecInfo { EventSender = (uint)DriverDetectEvent.Source.MANUAL, IsDriverDetectThreadRuning = false });
                this.LogInfo($" {nameof(OnNavigatedTo)}() Driver Thread [{BaseDriverDetection.IsDriverCheckThreadRuning}] UV Inited [{isUndervoltingInited}]");
            }
            else
            {
                return;
            }

            // A visible sanity-check panel, set by RunSanityCheck or by OnDriverDetectEvent, stops
            // the visit before menus, analytics and the BIOS check.
            if (SanityCheckVM.ControlVisibility == Visibility.Visible)
                return;

            Mediator.EventAggregator.GetEvent<ThirdMenuChange>().Publish(TopNavMenuCollection);

            // Core voltage is scaled by 1000 and made positive: a CoreVoltage of -0.05 reports 50
            // millivolts.
            var cpuvol = Math.Abs(_model.GetCurrentProfile().CoreVoltage * 1000);
            // One ID ties together every analytics event sent during this visit.
            string analyticsId = Guid.NewGuid().ToString();

            _model.HPA_SetNewGAUIEvent(analyticsId, "Undervolting", "Launch", "Millivolts", (long)cpuvol);

            var pageName = "Undervolting";
            // Blocks this call until the WMI task completes.
            BIOSCheckState biosState = GetBIOSState();
            // Each visit shows only the panel of this visit's state.
            IsBIOSNotReady = false;
            IsWMINotReady = false;
            switch (biosState)
            {
                // A failed or outdated check raises the BIOS-not-ready flag, not the WMI one.
                case BIOSCheckState.WMINotReady:
                    IsBIOSNotReady = true;
                    pageName = "UndervoltingBIOSoutdated";
                    break;
                case BIOSCheckState.IntelSGXEnabled:
                    IsWMINotReady = true;
                    WMICheckMessage = Resources.Text_Undervolting_Check_SGX;
                    pageName = "UndervoltingDisabledSGX";
                    break;
                default:
                    break;
            }
            Analytics.SetCustomDimension(analyticsId, CustomDimension.AshSetting, "Undervolting", false);
            Analytics.TrackView(analyticsId, "/" + pageName);
            VSAppCenterLogger.Instance.SendEvent("UIActivityEvent", "ViewData=" + pageName);

            // Records the check result under the current user's key: 1 for any state but success,
            // 0 for success. A failed check returns here, so the second analytics event is sent
            // only after a successful check.
            using (RegistryKey subKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\IXVEVO\\VALVARA Ally\\Auto Over Clock", true))
            {
                using (var settingKEY = subKey.CreateSubKey("Profiles", true))
                {
                    if (biosState != BIOSCheckState.BIOSCheckSuccess)
                    {
                        settingKEY.SetValue("BIOSCheck", 1, RegistryValueKind.DWord);
                        return;
                    }
                    else
                    {
                        settingKEY.SetValue("BIOSCheck", 0, RegistryValueKind.DWord);
                        settingKEY.Close();
                    }
                }
            }
            _model.HPA_SetNewGAUIEvent(analyticsId, "Undervolting", "VoltageOffset_atLaunch", "Millivolts", (long)cpuvol);
        }

        /// <summary>
        /// Result of GetBIOSState, mapped in OnNavigatedTo to a panel flag and an analytics page
        /// name.
        /// </summary>
        private enum BIOSCheckState
        {
            BIOSCheckSuccess,
            WMINotReady,
            IntelSGXEnabled,
        }
    }
}
