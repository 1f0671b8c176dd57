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
            using (var profile = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\IXVEVO\VALVARA Ally\PerformanceControl"))
            {
                var before = profile.GetValue("Mode");
                try
                {
                    profile.SetValue("Mode", 2, RegistryValueKind.DWord);

                    var storage = ProfileService.ProfileFactory.CreateProfileStorage("PerformanceControl", null);

                    Assert.Equal(2, storage.GetValue("Mode"));
                    Assert.Null(storage.GetValue("NoSuchValue"));
                }
                finally
                {
                    if (before == null)
                        profile.DeleteValue("Mode", false);
                    else
                        profile.SetValue("Mode", before);
                }
            }
        }
    }
}
