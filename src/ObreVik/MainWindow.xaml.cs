using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using MelsaRa.ShutUp10.Lib.Engine.Config;
using MelsaRa.ShutUp10.WinApp;
using ObreVik.Logic;
using ObreVik.UI_Elements;
using Res = ObreVik.Properties.Resources;

namespace ObreVik
{
    public partial class MainWindow : Window
    {
        private const RecommendationType AllRecommendations = RecommendationType.recommended | RecommendationType.limited | RecommendationType.critical;

        private readonly SettingList SettingList = new SettingList();
        private readonly RegSettingRegistry RegSettingRegistry = new RegSettingRegistry();
        private Dictionary<string, bool> RecentState = new Dictionary<string, bool>();

        public MainWindow()
        {
            InitializeComponent();

            Globals.SettingList = SettingList;
            SettingList.Init();
            SettingList.InitListView(SettingsGrid);

            // changes since the last start are shown bold
            RegSettingRegistry.UpgradeRegistryKeyToCurrentVersion();
            RegSettingRegistry.SaveInitialState(SettingList.GetRegSettings());
            RegSettingRegistry.LoadRecentState(ref RecentState);
            SettingList.DiffRegSettings(RecentState);

            RestartAsAdmin.Visibility = SettingList.HasWriteAccessForAllKeys() ? Visibility.Collapsed : Visibility.Visible;
            if (AppConfig.UserSettingsManager.UserSettings.HideOOVelmetorHint)
                ProductHint.Visibility = Visibility.Collapsed;
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        /// <summary>
        /// Brings the window to the front when another copy of the program posts WM_SHOWME.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == MelsaRa.ShutUp10.WinApp.WinSys.NativeMethods.WM_SHOWME)
            {
                if (WindowState == WindowState.Minimized)
                    WindowState = WindowState.Normal;
                Activate();
                handled = true;
            }
            return IntPtr.Zero;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            RegSettingRegistry.SaveRecentState(SettingList.GetRegSettings());

            if (SettingList.SystemMustBeRebooted)
                MessageBoxEx.Show(Res.Application_Msg_SystemMustBeRebooted, Res.Title_RebootSystem, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void Filter_TextChanged(object sender, TextChangedEventArgs e)
        {
            SettingList.SetFilter(Filter.Text);
        }

        private void RecommendedOnly_Click(object sender, RoutedEventArgs e)
        {
            SettingList.SetEnabled(RecommendationType.recommended, true);
        }

        private void RecommendedAndLimited_Click(object sender, RoutedEventArgs e)
        {
            SettingList.SetEnabled(RecommendationType.recommended | RecommendationType.limited, true);
        }

        private void All_Click(object sender, RoutedEventArgs e)
        {
            SettingList.SetEnabled(AllRecommendations, true);
        }

        private void ResetAll_Click(object sender, RoutedEventArgs e)
        {
            SettingList.ResetToFactory(AllRecommendations);
        }

        private void GroupByCategories_Click(object sender, RoutedEventArgs e)
        {
            SettingList.SetGroup(((MenuItem)sender).IsChecked);
        }

        private void ShowChanges_Click(object sender, RoutedEventArgs e)
        {
            SettingList.ShowOnlyChangedItems = ((MenuItem)sender).IsChecked;
        }

        private void AcceptChanges_Click(object sender, RoutedEventArgs e)
        {
            SettingList.ResetChangedComparedToLastStart();
        }

        private void RevertChanges_Click(object sender, RoutedEventArgs e)
        {
            SettingList.SetRegSettings(RecentState);
        }

        private void Language_Click(object sender, RoutedEventArgs e)
        {
            UICulture.ChangeCurrentCultureWhileRunning((string)((MenuItem)sender).Tag);
        }

        private void RestartAsAdmin_Click(object sender, RoutedEventArgs e)
        {
            ((App)Application.Current).RestartAsAdmin();
        }
    }
}
