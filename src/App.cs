namespace WindowsWallpaper {
    public partial class App : System.Windows.Application {
    }
}
