/*
 * Shows a dismissible hint whose hidden state is tied to the product version. Closing it stores
 * the current version string in user settings, saves, and collapses it. On load it collapses only
 * when the stored string equals the current version, so a different version shows it again. A
 * mouse-up on the grid passes a page ID to GoID.OpenGoID.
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
    public partial class CurrentUserHintControl : UserControl
    {
        public CurrentUserHintControl()
        {
            this.InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            AppConfig.UserSettingsManager.UserSettings.HideCurrentUserHint = Product.Version?.ToString();
            AppConfig.UserSettingsManager.Save();

            this.Visibility = Visibility.Collapsed;
        }

        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GoID.OpenGoID(SharedGlobals.ProductHintPageID);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // String equality against the saved value; if Product.Version is null, both sides can
            // be null, which also counts as a match and hides the hint.
            if (AppConfig.UserSettingsManager.UserSettings.HideCurrentUserHint == Product.Version?.ToString())
            {
                this.Visibility = Visibility.Collapsed;
            }
        }
    }
}
