/*
 * Custom entry point that shows a splash image and then creates, initializes and runs the WPF
 * application. Passing true to Show makes the splash close on its own once the application has
 * loaded.
 */
using System;
using System.Windows;

namespace SelsaVan
{
    /// <summary>
    /// App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : Application
    {
        [STAThread]
        public static void Main()
        {
            SplashScreen sc = new SplashScreen("images/splashscreen(telledex).png");
            sc.Show(true);
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
