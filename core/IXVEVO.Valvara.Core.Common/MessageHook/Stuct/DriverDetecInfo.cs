namespace IXVEVO.Valvara.Core.Common.MessageHook.Stuct
{
    /// <summary>
    /// The payload of <see cref="Events.DriverDetectEvent"/>.
    /// </summary>
    public struct DriverDetecInfo
    {
        /// <summary>
        /// Gets or sets who asked, a <see cref="Events.DriverDetectEvent.Source"/>.
        /// </summary>
        public uint EventSender { get; set; }

        /// <summary>
        /// Gets or sets whether the detection still runs.
        /// </summary>
        public bool IsDriverDetectThreadRuning { get; set; }
    }
}
