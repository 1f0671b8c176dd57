namespace IXVEVO.Valvara.Features.Services.Profiles.Common
{
    using IXVEVO.Valvara.Core.Common.Storage;
    using Microsoft.Win32;

    /// <summary>
    /// The program's profiles, each kept in the registry.
    /// </summary>
    public static class ProfileService
    {
        /// <summary>
        /// The root of the profiles under the current user.
        /// </summary>
        private const string RootKey = @"SOFTWARE\IXVEVO\VALVARA Ally";

        /// <summary>
        /// Opens profile storages.
        /// </summary>
        public static class ProfileFactory
        {
            /// <summary>
            /// Gives the storage of profile <paramref name="profileName"/>, or of its sub key
            /// <paramref name="subKey"/> when one is given.
            /// </summary>
            public static IStorage CreateProfileStorage(string profileName, string subKey)
            {
                var path = RootKey + "\\" + profileName;
                return new RegistryStorage(string.IsNullOrEmpty(subKey) ? path : path + "\\" + subKey);
            }
        }

        /// <summary>
        /// Values of one registry key under the current user.
        /// </summary>
        private class RegistryStorage : IStorage
        {
            private readonly string _keyPath;

            public RegistryStorage(string keyPath)
            {
                _keyPath = keyPath;
            }

            /// <inheritdoc/>
            public object GetValue(string name)
            {
                using (var key = Registry.CurrentUser.OpenSubKey(_keyPath))
                {
                    return key?.GetValue(name);
                }
            }
        }
    }
}
