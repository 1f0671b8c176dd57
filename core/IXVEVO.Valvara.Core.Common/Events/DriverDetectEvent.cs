namespace IXVEVO.Valvara.Core.Common.Events
{
    using IXVEVO.Valvara.Core.Common.MessageHook.Stuct;

    /// <summary>
    /// Published when a driver detection has ended.
    /// </summary>
    public class DriverDetectEvent : ValvaraPubSubEventBase<DriverDetectEvent, DriverDetecInfo>
    {
        /// <summary>
        /// Who asked for the detection.
        /// </summary>
        public enum Source
        {
            /// <summary>A page asked for it.</summary>
            MANUAL,

            /// <summary>The program's own detection at start-up.</summary>
            OMENTAB,
        }
    }
}
