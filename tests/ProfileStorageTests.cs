/*
 * Checks that profile storage from the factory reads its values from the registry key named after
 * the profile, under the current user hive.
 */
namespace IXVEVO.Valvara.AutoOverclockingModule.Tests
{
    using IXVEVO.Valvara.Features.Services.Profiles.Common;
    using Microsoft.Win32;
    using Xunit;

    public class ProfileStorageTests
    {
        [Fact]
        public void GetValue_GivesWhatTheProfileKeyHolds()
        {
            // The scope writes Mode as DWORD 2 and puts the old value back on dispose.
            using (new RegistryValueScope(Registry.CurrentUser, @"SOFTWARE\IXVEVO\VALVARA Ally\PerformanceControl", "Mode", 2, RegistryValueKind.DWord))
            {
                var storage = ProfileService.ProfileFactory.CreateProfileStorage("PerformanceControl", null);

                Assert.Equal(2, storage.GetValue("Mode"));
                // A value that the key lacks yields null, not an exception.
                Assert.Null(storage.GetValue("NoSuchValue"));
            }
        }
    }
}
