using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace MelsaRa.ShutUp10.WinApp
{
	public static class HighContrast
	{
		/// <summary>
		/// Used to read the state of SystemParameters.HighContrast via a simple variable see =true: High Contrast is enabled; =false: High Contrast is disabled
		/// </summary>
		public static bool IsHighContrast
		{
			get { return SystemParameters.HighContrast; }
		}

		private static string REGKEY_HIGHCONTRAST = @"Control Panel\Accessibility\HighContrast";
		private static string REGVAL_THEMEID = @"LastUpdatedThemeId";
		private static int ThemeID
		{
			get
			{
				try
				{
					// A missing key or value throws here and falls back to 0, so a failed read
					// never counts as the white theme.
					using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_HIGHCONTRAST))
						return Convert.ToInt32(key.GetValue(REGVAL_THEMEID));
				}
				catch
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// True only while high contrast is on and the stored theme id is 4; any read failure
		/// yields false.
		/// </summary>
		public static bool IsModeWhite
		{
			get
			{
				try
				{
					if (IsHighContrast == false) return false;
					return ThemeID == 4; // 4 => White mode
				}
				catch { }
				return false;
			}
		}
	}
}
