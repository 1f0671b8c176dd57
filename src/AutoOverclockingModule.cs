/*
 * Sets up the auto-overclocking feature as a Prism module and chooses one of two UIs. If the
 * device does not report the CoolerBooster chipset as available for overclocking, it uses the
 * undervolting UI; otherwise it uses the overclocking UI. On initialization it adds overlay views
 * directly to "EntireRegion" and registers views with the named regions "FeatureRegion",
 * "SettingInfoRegion" and "OCMainContentRegion". It then records which feature loaded in analytics
 * and the event log. In the undervolting path, GetOCUVViewInModule decides which main control and
 * test mask to show, based on this system's SSID entry, the platform features and the VBS flag.
 * RegisterTypes makes the control model a container singleton.
 */
using IXVEVO.Valvara.AutoOverclockingModule.Models;
using IXVEVO.Valvara.AutoOverclockingModule.Views;
using IXVEVO.Valvara.Core.Analytics;
using IXVEVO.Valvara.Core.Common;
using IXVEVO.Valvara.Core.Common.IntelSDK.Models;
using IXVEVO.Valvara.Core.Model.Device.Models;
using IXVEVO.Valvara.Core.Common.Utilities;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using System.Linq;

namespace IXVEVO.Valvara.AutoOverclockingModule
{
    public class AutoOverclockingModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
            // These names start empty, each branch below sets them, and they are used by the
            // analytics and log calls at the end.
            var feature = string.Empty;
            var analyticFeature = string.Empty;

            var regionManager = containerProvider.Resolve<IRegionManager>();

            var region = regionManager.Regions["EntireRegion"];
            // Overlay views are added only when the region exists; the same null check guards each
            // later Add into this region.
            if (region != null)
            {
                // Each view is added under its own type name, which is the name used to find it in
                // the region later.
                region.Add(new AutoOverclockingConfirmOCControl(), nameof(AutoOverclockingConfirmOCControl));
                region.Add(new AutoOverclockingRunningOCControl(), nameof(AutoOverclockingRunningOCControl));
                region.Add(new AutoOverclockingCreatePreset(), nameof(AutoOverclockingCreatePreset));
            }

            // This value is worked out before the branch, but only the undervolting path reads it.
            var availableView = GetOCUVViewInModule();
            if (!DeviceModel.Instance.IsOverclockingChipsetAvailable(Core.Common.Models.ChipsetType.CoolerBooster))
            {
                regionManager.RegisterViewWithRegion("FeatureRegion", typeof(AutoUnderVoltageControl));

                // GetOCUVViewInModule returns only these three values, so exactly one main control
                // is always registered here.
                if (availableView == OCUVGUIView.UVWithoutVBS_Customer || availableView == OCUVGUIView.UVWithoutVBS_Technology)
                    regionManager.RegisterViewWithRegion("OCMainContentRegion", typeof(AutoUnderVoltageMainControl));
                else if (availableView == OCUVGUIView.UVWithVBS_Technology)
                    regionManager.RegisterViewWithRegion("OCMainContentRegion", typeof(AutoUnderVoltageMainBIOSControl));

                if (region != null)
                {
                    // Each view gets the test mask that its main control opens: the VBS view, whose
                    // main control is the BIOS one, gets the BIOS mask; the Customer and Technology
                    // views get the plain mask.
                    if (availableView == OCUVGUIView.UVWithVBS_Technology)
                        region.Add(new UnderVoltageTestMaskBIOS(), nameof(UnderVoltageTestMaskBIOS));
                    else
                        region.Add(new UnderVoltageTestMask(), nameof(UnderVoltageTestMask));
                }

                // The log uses the short name "Undervolting" and analytics uses the longer
                // "Intelligent_Undervolting".
                feature = "Undervolting";
                analyticFeature = "Intelligent_Undervolting";
            }
            else
            {
                if (region != null)
                {
                    region.Add(new AutoOverclockingTutorialControl(), nameof(AutoOverclockingTutorialControl));
                    region.Add(new AutoOverclockingRunBenchmarkFirst(), nameof(AutoOverclockingRunBenchmarkFirst));
                    region.Add(new AutoOverclockingBenchmarkProgress(), nameof(AutoOverclockingBenchmarkProgress));
                }

                regionManager.RegisterViewWithRegion("FeatureRegion", typeof(AutoOverclockingControl));
                regionManager.RegisterViewWithRegion("FeatureRegion", typeof(AutoOverclockingGettingStartControl));

                regionManager.RegisterViewWithRegion("SettingInfoRegion", typeof(CPUCustomControl));
                regionManager.RegisterViewWithRegion("SettingInfoRegion", typeof(CPUInfoControl));

                regionManager.RegisterViewWithRegion("OCMainContentRegion", typeof(AutoOverclockingCpuControl));
                regionManager.RegisterViewWithRegion("OCMainContentRegion", typeof(AutoOverclockingMemoryControl));

                analyticFeature = "Intelligent_OC";
                // This is the module's runtime type name, so a subclass would log its own name
                // instead.
                feature = this.GetType().Name;
            }
            // The preset control is registered outside both branches, so it appears in the content
            // region for undervolting and for overclocking.
            regionManager.RegisterViewWithRegion("OCMainContentRegion", typeof(AutoOverclockingPresetControl));

            // Both calls run after all views are placed, and each reports the feature name chosen
            // by the branch taken.
            Analytics.AddToLoadedModules(analyticFeature);
            VSAppCenterLogger.Instance.SendEvent(eventTypeString: "UIActivityEvent", Source: "Module initialized: " + feature);
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // As a singleton, every resolve of IAutoOverclockingControlModel returns the same
            // shared model instance.
            containerRegistry.RegisterSingleton<IAutoOverclockingControlModel, AutoOverclockingControlModel>();
        }
        /// <summary>
        /// Starts with the Customer view. UAS support switches it to Technology, and to the VBS
        /// variant when VBS is enabled. MSS support, checked last, forces the VBS variant whatever
        /// the VBS flag says. For example, UAS present with VBS off gives UVWithoutVBS_Technology,
        /// and adding MSS turns that into UVWithVBS_Technology.
        /// </summary>
        private OCUVGUIView GetOCUVViewInModule()
        {
            var view = OCUVGUIView.UVWithoutVBS_Customer;

            // Each feature may come either from this system's SSID entry (its PlugAbleFeatures
            // list, which is null-checked) or from the platform-wide Feature list.
            SSIDInfo ssidInfo = DeviceModel.ValvaraPlatform.ProductNum.FirstOrDefault(x => x.SSID.Equals(DeviceModel.ThisSystemID));
            if ((ssidInfo.PlugAbleFeatures != null && ssidInfo.PlugAbleFeatures.Contains(DeviceEnums.DeviceFeature.UAS.ToString()))
                || DeviceModel.ValvaraPlatform.Feature.Contains(DeviceEnums.DeviceFeature.UAS.ToString()))
            {
                view = OCUVGUIView.UVWithoutVBS_Technology;
                if (UtilitySingleton.Instance.IsVBSEnable)
                    view = OCUVGUIView.UVWithVBS_Technology;
            }

            // This check comes after the UAS block, so an MSS match overrides whatever that block
            // chose.
            if ((ssidInfo.PlugAbleFeatures != null && ssidInfo.PlugAbleFeatures.Contains(DeviceEnums.DeviceFeature.MSS.ToString()))
                || DeviceModel.ValvaraPlatform.Feature.Contains(DeviceEnums.DeviceFeature.MSS.ToString()))
            {
                view = OCUVGUIView.UVWithVBS_Technology;
            }

            return view;
        }
    }
}
