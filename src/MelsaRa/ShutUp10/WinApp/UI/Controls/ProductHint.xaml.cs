/*
 * A dismissible hint: clicking its grid passes a page ID to GoID.OpenGoID, while closing it stores
 * and saves HideOOVelmetorHint, then collapses the control.
 */
using MelsaRa.Shared.Lib.Base.Online;
using MelsaRa.ShutUp10.Lib.Engine.Config;
using MelsaRa.ShutUp10.Lib.UI.Configuration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelsaRa.ShutUp10.WinApp.UI.Controls
{
    /// <summary>
    /// Interaction logic for ProductHint.xaml
    /// </summary>
    public partial class ProductHint : UserControl
    {
        public ProductHint()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before Save so the written settings include the dismissal.
            AppConfig.UserSettingsManager.UserSettings.HideOOVelmetorHint = true;
            AppConfig.UserSettingsManager.Save();
            // Collapsed, unlike Hidden, also gives up the control's layout space.
            Visibility = Visibility.Collapsed;
        }

        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GoID.OpenGoID(SharedGlobals.OOVelmetorPageID);
        }
    }
}
