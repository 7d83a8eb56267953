/*
 * Maps short language codes such as "de" to culture names and applies them to the current thread
 * at startup. SetCurrentCultureAtStartup also records CurrentLangCode.
 * ChangeCurrentCultureWhileRunning later compares against it, then saves the new code and restarts
 * after the user confirms.
 */
using MelsaRa.ShutUp10.WinApp.Properties;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

namespace MelsaRa.ShutUp10.WinApp.UIElements
{
	public static class UICulture
	{
		public static string CurrentLangCode { get; set; }

		public static bool SetCurrentCultureAtStartup(string langcode)
		{
			if (string.IsNullOrEmpty(langcode))
			{
				langcode = App.UserSettingsManager.Language;
			}

			if (SetCurrentLangCode(langcode) == false) return false;

			// Reads the thread culture that was just set, so an empty code keeps whatever UI
			// culture the thread already had.
			XmlLanguage xmllang = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
			// OverrideMetadata can be called only once per type, so this belongs at startup and
			// not on later language changes.
			FrameworkElement.LanguageProperty.OverrideMetadata(
				typeof(FrameworkElement),
				new FrameworkPropertyMetadata(xmllang));
			// based on http://stackoverflow.com/questions/40632862/how-to-make-cultureinfo-as-staticresource , ComboBox does not update culture
			// without this language code

			CurrentLangCode = langcode;
			return true;
		}

		static bool SetCurrentLangCode(string langcode)
		{
			try
			{
				if (!string.IsNullOrEmpty(langcode))
				{
					CultureInfo fallbackculture = new CultureInfo(MapLangCodeToCulture(langcode));
					Thread.CurrentThread.CurrentCulture = fallbackculture;
					Thread.CurrentThread.CurrentUICulture = fallbackculture;
				}
				return true;
			}
			catch { }
			// if e.g. langcode = 'dd' - will fail
			// => just use fallback culture e.g. en-US
			return false;
		}

		public static void ChangeCurrentCultureWhileRunning(string langcode)
		{
			// Mapped names are compared, so "en" against "en" returns early, and two unmapped
			// codes both give "" and count as unchanged.
			if (MapLangCodeToCulture(CurrentLangCode) == MapLangCodeToCulture(langcode)) return; // do nothing nothing changed

			if (MessageBoxEx.Show(
				Resources.App_ChangeLanguage_Msg,
				Resources.App_ChangeLanguage_Title,
				MessageBoxButton.YesNo,
				MessageBoxImage.Question) != MessageBoxResult.Yes)
			{
				return; // do nothing
			}
			// Saved before restarting, so SetCurrentCultureAtStartup can read it from settings
			// when given no code.
			App.UserSettingsManager.Language = langcode;
			App.Restart(false);
		}

		static string MapLangCodeToCulture(string langcode)
		{

			switch (langcode)
			{
				case "de":
					return "de-DE";
				case "en":
					return "en-US";
				case "ru":
					return "ru-RU";
				case "fr":
					return "fr-FR";
				case "it":
					return "it-IT";
				case "es":
					return "es-ES";
				case "zh":
					return "zh-CN";
				default:
					return "";
			}
		}
	}
}
