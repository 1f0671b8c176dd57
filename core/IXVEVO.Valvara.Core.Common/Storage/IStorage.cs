namespace IXVEVO.Valvara.Core.Common.Storage
{
    /// <summary>
    /// Stored values of a profile, by name.
    /// </summary>
    public interface IStorage
    {
        /// <summary>
        /// Gives the value stored under <paramref name="name"/>, or null.
        /// </summary>
        object GetValue(string name);
    }
}
