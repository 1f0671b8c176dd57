/*
 * Connects the undervolting screens to the IntelOCDriver singleton, a profile key under the
 * current user and analytics. Setting an offset runs on a worker thread under a lock, and the
 * voltage is stored only after the driver accepts it. The stored value is written and read as
 * invariant-culture text, so GetCurrentProfile reads back what SetUndervoltingToHW wrote, in
 * volts. Monitor calls wrap the driver's synchronous results in completed tasks.
 */
namespace IXVEVO.Valvara.AutoOverclockingModule.Models
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using IXVEVO.Valvara.Core.Analytics;
    using IXVEVO.Valvara.Core.Common.IntelSDK;
    using IXVEVO.Valvara.Core.Common.IntelSDK.Models;
    using Microsoft.Win32;
    using DeviceType = IXVEVO.Valvara.Core.Model.Device.Models.DeviceEnums.DeviceType;

    /// <summary>
    /// The model of the undervolting screens, over the machine's overclocking driver and the
    /// profile kept in the registry.
    /// </summary>
    public class AutoOverclockingControlModel : IAutoOverclockingControlModel
    {
        /// <summary>
        /// The key of the current profile, beside the page's BIOSCheck value.
        /// </summary>
        private const string ProfileKey = @"SOFTWARE\IXVEVO\VALVARA Ally\Auto Over Clock\Profiles";
        /// <summary>
        /// Name of the registry value that holds the offset, in volts, as text.
        /// </summary>
        private const string CoreVoltageValue = "CoreVoltage";

        /// <summary>
        /// Keeps the driver call and the registry write of one apply from interleaving with
        /// another's.
        /// </summary>
        private readonly object _profileLock = new object();

        /// <inheritdoc/>
        public OCUVGUIView GetOCUVGUIView()
        {
            return IntelOCDriver.Instance.UndervoltMethod;
        }

        /// <inheritdoc/>
        public bool IsIntelOCSupport(OCUVGUIView view)
        {
            return IntelOCDriver.Instance.IsSupported(view);
        }

        /// <inheritdoc/>
        public string GetBIOSDownloadLink(Dictionary<DeviceType, List<PlatformInfo>> platforms, DeviceType deviceType, string ssid)
        {
            List<PlatformInfo> cycles;
            // A device type missing from the table gives null, as does a cycle list with no
            // matching system id.
            if (!platforms.TryGetValue(deviceType, out cycles))
                return null;
            return cycles.FirstOrDefault(x => x.DetailInfo.SSIDList.Contains(ssid))?.DetailInfo.UndervoltingBIOS;
        }

        /// <inheritdoc/>
        public void HPA_SetNewGAUIEvent(string id, string category, string action, string label, long value)
        {
            Analytics.TrackEvent(id, category, action, label, value);
        }

        /// <inheritdoc/>
        public AutoOverclockingPreset GetCurrentProfile()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(ProfileKey))
            {
                // A missing key or value gives null text, which parses to 0, so no stored profile
                // reads as an offset of 0 V.
                return new AutoOverclockingPreset { CoreVoltage = GetStringToDouble(key?.GetValue(CoreVoltageValue)?.ToString()) };
            }
        }

        /// <inheritdoc/>
        public Task<bool> SetUndervoltingToHW(decimal millivolts)
        {
            return Task.Run(() =>
            {
                lock (_profileLock)
                {
                    // When the driver refuses, the stored profile is left as it was.
                    if (!IntelOCDriver.Instance.ApplyVoltageOffset(millivolts))
                        return false;

                    using (var key = Registry.CurrentUser.CreateSubKey(ProfileKey))
                    {
                        // Converts millivolts to volts: -50 mV is stored as "-0.05".
                        key.SetValue(CoreVoltageValue, (millivolts / 1000m).ToString(AutoOverclockingConsts.MathCultureInfo), RegistryValueKind.String);
                    }
                    return true;
                }
            });
        }

        /// <inheritdoc/>
        public void StartIntelOCMonitors()
        {
            IntelOCDriver.Instance.StartMonitors();
        }

        /// <inheritdoc/>
        public Task<bool> IntelOCIsMonitorAvailable(uint monitorId)
        {
            // The driver is queried synchronously on the caller's thread; the task is already
            // complete.
            return Task.FromResult(IntelOCDriver.Instance.IsMonitorAvailable(monitorId));
        }

        /// <inheritdoc/>
        public Task<List<decimal>> IntelOCGetValue(uint monitorId)
        {
            return Task.FromResult(IntelOCDriver.Instance.GetValue(monitorId));
        }

        /// <inheritdoc/>
        public double GetStringToDouble(string text)
        {
            double value;
            // Float allows a sign, a point and an exponent but no group separators, so "1,5" gives
            // 0.
            return double.TryParse(text, NumberStyles.Float, AutoOverclockingConsts.MathCultureInfo, out value) ? value : 0;
        }
    }
}
