namespace IXVEVO.Valvara.Core.Common
{
    /// <summary>
    /// The state of the program's driver detection.
    /// </summary>
    public class BaseDriverDetection
    {
        /// <summary>
        /// Gets or sets whether the driver detection still runs; it publishes a
        /// <see cref="Events.DriverDetectEvent"/> when it ends.
        /// </summary>
        public static bool IsDriverCheckThreadRuning { get; set; }
    }
}
