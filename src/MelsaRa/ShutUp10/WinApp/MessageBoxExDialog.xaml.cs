using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Res = ObreVik.Properties.Resources;

namespace MelsaRa.ShutUp10.WinApp
{
    /// <summary>
    /// The window behind MessageBoxEx: text, caption, icon and the buttons that Button asks for.
    /// </summary>
    public partial class MessageBoxExDialog : Window
    {
        public string MessageBoxText { get; set; }
        public string Caption { get; set; }
        public MessageBoxButton Button { get; set; }
        public MessageBoxImage MessageBoxIcon { get; set; }

        /// <summary>
        /// The button the user pressed.
        /// </summary>
        public MessageBoxResult MsgBoxResult { get; private set; } = MessageBoxResult.None;

        public MessageBoxExDialog()
        {
            InitializeComponent();
            if (Application.Current?.MainWindow != null && Application.Current.MainWindow != this && Application.Current.MainWindow.IsVisible)
                Owner = Application.Current.MainWindow;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = Caption;
            MessageText.Text = MessageBoxText;

            Icon systemIcon = GetSystemIcon(MessageBoxIcon);
            if (systemIcon != null)
                IconImage.Source = Imaging.CreateBitmapSourceFromHIcon(systemIcon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            else
                IconImage.Visibility = Visibility.Collapsed;

            switch (Button)
            {
                case MessageBoxButton.OK:
                    AddButton(Res.Button_OK, MessageBoxResult.OK, true, true);
                    break;
                case MessageBoxButton.OKCancel:
                    AddButton(Res.Button_OK, MessageBoxResult.OK, true, false);
                    AddButton(Res.Button_Cancel, MessageBoxResult.Cancel, false, true);
                    break;
                case MessageBoxButton.YesNo:
                    AddButton(Res.Button_Yes, MessageBoxResult.Yes, true, false);
                    AddButton(Res.Button_No, MessageBoxResult.No, false, false);
                    break;
                case MessageBoxButton.YesNoCancel:
                    AddButton(Res.Button_Yes, MessageBoxResult.Yes, true, false);
                    AddButton(Res.Button_No, MessageBoxResult.No, false, false);
                    AddButton(Res.Button_Cancel, MessageBoxResult.Cancel, false, true);
                    break;
            }
        }

        private void AddButton(string text, MessageBoxResult result, bool isDefault, bool isCancel)
        {
            Button button = new Button { Content = text, MinWidth = 80, Margin = new Thickness(6, 0, 0, 0), IsDefault = isDefault, IsCancel = isCancel };
            button.Click += (s, e) =>
            {
                MsgBoxResult = result;
                DialogResult = true;
            };
            ButtonPanel.Children.Add(button);
        }

        private static Icon GetSystemIcon(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error:
                    return SystemIcons.Error;
                case MessageBoxImage.Question:
                    return SystemIcons.Question;
                case MessageBoxImage.Warning:
                    return SystemIcons.Warning;
                case MessageBoxImage.Information:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }
    }
}
