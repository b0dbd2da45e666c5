/*
 * Copies wide images from a source folder into a user-chosen folder. The constructor runs Setup,
 * which fills in a default save location and loads the Config naming the source folder, either
 * from downloaded JSON or from a built-in fallback. Clicking execute passes the save location text
 * to ProcessFiles, which relies on _config being set and writes counts to the status box.
 */
namespace WindowsWallpaper
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Newtonsoft.Json;
    using WindowsWallpaper.objects;
    using System.Drawing;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set once by Setup; its Path is the folder ProcessFiles reads from.
        /// </summary>
        private Config _config;

        public MainWindow()
        {
            this.InitializeComponent();
            this.Setup();
        }

        private void Setup()
        {
            this.txtSaveLocation.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\WallpaperFinder";

            // Get Config
            try{
                // Any failure in the download, parsing or placeholder expansion lands in the catch
                // and uses the fallback, including JSON that deserializes to null.
                using (WebClient wc = new WebClient()){ 
                    var json = wc.DownloadString("https://wallpaper-site.example/assets/WallpaperFinder/findpath.json");
                    this._config = JsonConvert.DeserializeObject<Config>(json);
                    this._config.UpdateBindings();
                }
            }catch(Exception){
                // Keeps the {userprofile} placeholder so the same UpdateBindings call expands it.
                this._config = new Config() { 
                    Path = @"{userprofile}\AppData\Local\Packages\Microsoft.Windows.ContentDeliveryManager_cw5n1h2txyewy\LocalState\Assets"
                };
                this._config.UpdateBindings();
            }
        }

        private void btnBrowseSaveLocation_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new System.Windows.Forms.FolderBrowserDialog();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                this.txtSaveLocation.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Exceptions are not caught here, so a missing source folder or a failed copy stops the
        /// loop and reaches btnExecute_Click; files copied before that stay copied.
        /// </summary>
        private void ProcessFiles(string copyToDir)
        {
            int copiedCount = 0;
            int noCopiedCount = 0;

            if (!System.IO.Directory.Exists(copyToDir)) {
                System.IO.Directory.CreateDirectory(copyToDir);
            }

            DirectoryInfo d = new DirectoryInfo(_config.Path);
            FileInfo[] Files = d.GetFiles();
            
            foreach (var file in Files) {
                int width = 0;
                try
                {
                    using (var stream = File.OpenRead(file.FullName))
                    using (var img = System.Drawing.Image.FromStream(stream))
                    {
                        width = img.Width;
                    }
                }
                catch
                {
                    // ignored
                }

                // Keeps only images wider than 1000 pixels: 1920 passes, while 1000 and unreadable
                // files (width still 0) are skipped.
                if (width <= 1000) continue;

                var newSavePath = $"{copyToDir}\\{file}.jpg";
                // An existing file with the same name is left untouched and counted as already
                // there.
                if (!System.IO.File.Exists(newSavePath)) 
				{
                    file.CopyTo(newSavePath);
                    copiedCount++;
                } else {
                    noCopiedCount++;
                }
            }

			// Found is the sum of both counts, so 3 copied plus 2 present reports 5; the last line
			// appears only when some were already there.
			this.txtStatus.Text = $"I found {copiedCount + noCopiedCount} wallpapers!\r\n{copiedCount} were copied to the destination.\r\n"
                + (noCopiedCount>0?$"{noCopiedCount} were already there.":string.Empty);
        }

        private void btnExecute_Click(object sender, RoutedEventArgs e)
        {
            try{
                this.ProcessFiles(this.txtSaveLocation.Text);
            }catch(Exception){
                System.Windows.MessageBox.Show("Something went wrong!");
            }
        }

        private void btnWebsiteLink_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.wallpaper-site.example");
        }

        private void btnZaldeLinCom_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.wallpaper-site.example");
        }

        private void btnLicense_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://creativecommons.org/licenses/by-nc-nd/4.0/");
        }
    }
}
