using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using MelsaRa.ShutUp10.WinApp;
using MelsaRa.ShutUp10.WinApp.WinSys;
using ObreVik.UI_Elements;
using Res = ObreVik.Properties.Resources;

namespace ObreVik
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Helpers.Parameters.Read(e.Args);
            UICulture.SetCurrentCultureAtStartup("");

            // A restarted copy waits for the old one to end; any other second copy shows the
            // first one and ends.
            if (!SingleInstance.IsFirstInstanceOfApplication(Helpers.Parameters.Restarted))
            {
                Shutdown();
                return;
            }

            MainWindow = new MainWindow();
            MainWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            SingleInstance.DeInitialize();
            base.OnExit(e);
        }

        public void MessageBoxWriteINIFileError()
        {
            MessageBoxEx.Show(Res.Msg_WriteINIFile_Error, Res.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Starts the program again with administrator rights and ends this copy. If the user
        /// refuses the elevation, this copy keeps running.
        /// </summary>
        public void RestartAsAdmin()
        {
            string arguments = string.Join(" ", System.Environment.GetCommandLineArgs().Skip(1).Concat(new[] { Helpers.Parameters.SWITCH_RESTART }));
            try
            {
                Process.Start(new ProcessStartInfo(typeof(App).Assembly.Location, arguments) { Verb = "runas", UseShellExecute = true });
            }
            catch (Win32Exception)
            {
                return;
            }

            Shutdown();
        }
    }
}
