namespace IXVEVO.Valvara.Core.Model.Device.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// Kinds and features of the maker's machines.
    /// </summary>
    public class DeviceEnums
    {
        /// <summary>
        /// The machine's kind.
        /// </summary>
        public enum DeviceType
        {
            /// <summary>Ice Lake U.</summary>
            IceLakeUSkuOrg,

            /// <summary>Hybrid.</summary>
            Hybrid,

            /// <summary>High TGP with EC.</summary>
            HighTGP_EC,
        }

        /// <summary>
        /// Features that a platform or a system id may name.
        /// </summary>
        public enum DeviceFeature
        {
            /// <summary>Undervolting with the technology screens.</summary>
            UAS,

            /// <summary>Undervolting through the firmware.</summary>
            MSS,
        }
    }

    /// <summary>
    /// One system id of a platform and the features it adds.
    /// </summary>
    public struct SSIDInfo
    {
        /// <summary>
        /// Gets or sets the system id.
        /// </summary>
        public string SSID { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="DeviceEnums.DeviceFeature"/> names of this system id.
        /// </summary>
        public List<string> PlugAbleFeatures { get; set; }
    }

    /// <summary>
    /// The platform of this machine.
    /// </summary>
    public class ValvaraPlatformInfo
    {
        /// <summary>
        /// Gets or sets the platform's system ids.
        /// </summary>
        public List<SSIDInfo> ProductNum { get; set; } = new List<SSIDInfo>();

        /// <summary>
        /// Gets or sets the <see cref="DeviceEnums.DeviceFeature"/> names of the whole platform.
        /// </summary>
        public List<string> Feature { get; set; } = new List<string>();
    }
}
