// Stand-in for the program's device detection: the machine's kind, system id, platform features
// and chipsets come from the machine's settings (DeviceType, SystemId, PlatformFeatures,
// SystemFeatures, Chipsets, XTUVersionSupported).
namespace IXVEVO.Valvara.Core.Model.Device.Models
{
    using System.Collections.Generic;
    using IXVEVO.Valvara.Core.Common.Models;

    /// <summary>
    /// This machine.
    /// </summary>
    public class DeviceModel
    {
        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static DeviceModel Instance { get; } = new DeviceModel();

        /// <summary>
        /// Gets the machine's kind.
        /// </summary>
        public static DeviceEnums.DeviceType DeviceType => MachineSettings.Enum<DeviceEnums.DeviceType>("DeviceType");

        /// <summary>
        /// Gets the machine's system id, such as "8600".
        /// </summary>
        public static string ThisSystemID => MachineSettings.Text("SystemId");

        /// <summary>
        /// Gets the machine's platform: its system id with the features it adds, and the
        /// platform's own features.
        /// </summary>
        public static ValvaraPlatformInfo ValvaraPlatform => new ValvaraPlatformInfo
        {
            ProductNum = new List<SSIDInfo> { new SSIDInfo { SSID = ThisSystemID, PlugAbleFeatures = MachineSettings.List("SystemFeatures") } },
            Feature = MachineSettings.List("PlatformFeatures"),
        };

        /// <summary>
        /// Gives whether the machine has the chipset <paramref name="chipset"/>.
        /// </summary>
        public bool IsOverclockingChipsetAvailable(ChipsetType chipset)
        {
            return MachineSettings.List("Chipsets").Contains(chipset.ToString());
        }
    }

    /// <summary>
    /// The machine's device libraries.
    /// </summary>
    public class DeviceLibSingletonModel
    {
        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static DeviceLibSingletonModel Instance { get; } = new DeviceLibSingletonModel();

        /// <summary>
        /// Gives whether the installed XTU service is a version that the program supports.
        /// </summary>
        public bool CheckXTUVersionSupport()
        {
            return MachineSettings.Flag("XTUVersionSupported");
        }
    }
}
