/*
 * Tests that after UpdateBindings, a {userprofile} token in a deserialized Config's Path resolves
 * to the current user's profile folder.
 */
namespace WindowsWallpaper.Tests
{
    using System;
    using Newtonsoft.Json;
    using WindowsWallpaper.objects;
    using Xunit;

    public class ConfigTests
    {
        [Fact]
        public void FetchedPathGetsTheUserProfile()
        {
            // The quadruple backslash becomes one JSON-escaped backslash, so Path is
            // {userprofile}\Assets.
            var config = JsonConvert.DeserializeObject<Config>("{\"Path\":\"{userprofile}\\\\Assets\"}");
            config.UpdateBindings();

            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\Assets", config.Path);
        }
    }
}
