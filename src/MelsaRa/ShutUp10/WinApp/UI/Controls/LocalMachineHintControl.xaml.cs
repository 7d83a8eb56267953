/*
 * Works like the current-user hint but records its own setting, HideLocalMachineHint, so
 * dismissing one hint leaves the other visible. Closing writes the current version string to that
 * setting, saves, and collapses the control. On load it collapses only when the saved string
 * equals the current version. A mouse-up on the grid passes a different page ID to GoID.OpenGoID.
 */
using MelsaRa.Shared.Lib.Base.Config;
using MelsaRa.Shared.Lib.Base.Online;
using MelsaRa.ShutUp10.Lib.Engine.Config;
using MelsaRa.ShutUp10.Lib.UI.Configuration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelsaRa.ShutUp10.WinApp.UI.Controls
{
    public partial class LocalMachineHintControl : UserControl
    {
        public LocalMachineHintControl()
        {
            this.InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // Saving right away keeps the dismissal for later loads, where UserControl_Loaded
            // compares against this value.
            AppConfig.UserSettingsManager.UserSettings.HideLocalMachineHint = Product.Version?.ToString();
            AppConfig.UserSettingsManager.Save();

            this.Visibility = Visibility.Collapsed;
        }

        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GoID.OpenGoID(SharedGlobals.OOVelmetorPageID);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppConfig.UserSettingsManager.UserSettings.HideLocalMachineHint == Product.Version?.ToString())
            {
                this.Visibility = Visibility.Collapsed;
            }
        }
    }
}
