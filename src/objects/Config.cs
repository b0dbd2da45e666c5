/*
 * Holds the source folder path and swaps its {userprofile} placeholder for the user's profile
 * folder.
 */
namespace WindowsWallpaper.objects {
    using System;

    class Config
    {
        public string Path { get; set; }
        public void UpdateBindings() {
            this.Path = this.Path.Replace("{userprofile}", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
        }
    }
}
