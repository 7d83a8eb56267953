using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Image = System.Windows.Controls.Image;

namespace ObreVik
{
    public static class StockIcons
    {
        private static ImageSource UACShield;

        /// <summary>
        /// The shield that marks settings which need administrator rights.
        /// </summary>
        public static Image GetUACShieldImage()
        {
            if (UACShield == null)
                UACShield = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Shield.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            return new Image { Source = UACShield };
        }
    }
}
