namespace IXVEVO.Valvara.Core.Common.Events
{
    /// <summary>
    /// Published on the course of an overclocking or undervolting test.
    /// </summary>
    public class OverclockingIntelEvent<T> : ValvaraPubSubEventBase<OverclockingIntelEvent<T>, T>
    {
    }

    /// <summary>
    /// What happened in a test.
    /// </summary>
    public enum BenchmarkEnum
    {
        /// <summary>The test has ended with its results.</summary>
        BenchmarkComplete,
    }

    /// <summary>
    /// The payload of <see cref="OverclockingIntelEvent{T}"/>.
    /// </summary>
    public struct OCEvtStruct
    {
        /// <summary>
        /// What happened.
        /// </summary>
        public BenchmarkEnum ocEvtEnum;

        /// <summary>
        /// The data that goes with it.
        /// </summary>
        public object ocEvtData;
    }
}
