namespace IXVEVO.Valvara.AutoOverclockingModule.Models
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using IXVEVO.Valvara.Core.Common.IntelSDK.Models;
    using DeviceType = IXVEVO.Valvara.Core.Model.Device.Models.DeviceEnums.DeviceType;

    /// <summary>
    /// What the undervolting screens ask of the machine, the profile and analytics.
    /// </summary>
    public interface IAutoOverclockingControlModel
    {
        /// <summary>
        /// Gives which way this machine undervolts: XTU3, MSR or Bios.
        /// </summary>
        OCUVGUIView GetOCUVGUIView();

        /// <summary>
        /// Gives whether the machine can undervolt in <paramref name="view"/>.
        /// </summary>
        bool IsIntelOCSupport(OCUVGUIView view);

        /// <summary>
        /// Gives the undervolting firmware link of the cycle whose system ids hold
        /// <paramref name="ssid"/>, for <paramref name="deviceType"/>; null where the table has none.
        /// </summary>
        string GetBIOSDownloadLink(Dictionary<DeviceType, List<PlatformInfo>> platforms, DeviceType deviceType, string ssid);

        /// <summary>
        /// Hands an event to analytics.
        /// </summary>
        void HPA_SetNewGAUIEvent(string id, string category, string action, string label, long value);

        /// <summary>
        /// Gives the current profile; its core voltage is the offset in volts.
        /// </summary>
        AutoOverclockingPreset GetCurrentProfile();

        /// <summary>
        /// Applies an offset of <paramref name="millivolts"/> through the machine and, when it took,
        /// stores it as the current profile's core voltage.
        /// </summary>
        Task<bool> SetUndervoltingToHW(decimal millivolts);

        /// <summary>
        /// Starts the sensor monitors.
        /// </summary>
        void StartIntelOCMonitors();

        /// <summary>
        /// Gives whether monitor <paramref name="monitorId"/> reads.
        /// </summary>
        Task<bool> IntelOCIsMonitorAvailable(uint monitorId);

        /// <summary>
        /// Gives the reading of monitor <paramref name="monitorId"/>.
        /// </summary>
        Task<List<decimal>> IntelOCGetValue(uint monitorId);

        /// <summary>
        /// Parses <paramref name="text"/> as a number; text that is no number gives 0.
        /// </summary>
        double GetStringToDouble(string text);
    }
}
