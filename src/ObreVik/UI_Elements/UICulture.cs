/*
 * Chooses the UI language from a short code such as "de". At startup, the given code is used, or
 * the one stored in the INI file when the argument is empty. That code is mapped to a culture,
 * applied to the current thread, and then made the default Language of every FrameworkElement. A
 * change while running is only written to the INI file, and it takes effect through a restart once
 * the user confirms.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Threading;
using Microsoft.Win32;
using ObreVik.File;
using MelsaRa.ShutUp10.WinApp;

namespace ObreVik.UI_Elements
{
    public static class UICulture
    {
        //Klasse, um Aufgabe 'betriebssystemabängige Sprache' permanent setzen zu können.

	    private static string INI_SECTION = "O&O ShutUp10\\1.4";

        private const string INI_KEY_CULTURE = "Culture"; //Key, unter dem die ausgewählte Sprache in der INI-Datei geschrieben wird.

        public static string CurrentLangCode { get; set; }

        /// <summary>
        /// Returns false only when applying the culture throws; WPF allows OverrideMetadata once
        /// per type, so a second call here would fail.
        /// </summary>
        public static bool SetCurrentCultureAtStartup(string langcode)
        {
            //einstellen beim Programstart

			if (langcode == "")
				langcode = ReadLangCodeFromConfig();  //aus INI-Datei auslesen

            if (!SetCurrentLangCode(langcode))
                return false;

            // Reads the thread culture just set by SetCurrentLangCode, so this order matters; with
            // an empty code it stays the system default.
            var currentCulture = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            //Set the current language to all program windows
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(currentCulture));
    
			CurrentLangCode = langcode;

			return true;
        }

        public static string ReadLangCodeFromConfig()
        {
            return IniFile.Read(INI_SECTION, INI_KEY_CULTURE);
        }

        public static bool WriteLangCodeToConfig(string culture)
        {
            return IniFile.Write(INI_SECTION, INI_KEY_CULTURE, culture);

        }

        private static bool SetCurrentLangCode(string langcode)
        {
            try
            {
                if (langcode != "")
                {
                    // An unknown code such as "xx" maps to "", which yields the invariant culture
                    // instead of an exception, so the method still returns true.
                    CultureInfo culture = new CultureInfo(MapLangCodeToCulture(langcode));
                    Thread.CurrentThread.CurrentCulture = culture;
                    Thread.CurrentThread.CurrentUICulture = culture;
                }

                return true;

            }
            catch
			{ 
                return false;
			}

        }

        public static void ChangeCurrentCultureWhileRunning(string langcode)
        {
            if (CurrentLangCode == langcode)
                return;

            if (MessageBoxEx.Show(Properties.Resources.App_ChangeLanguage_Msg, Properties.Resources.App_ChangeLanguage_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;

            // The new code only reaches the INI file here; the running UI keeps its language until
            // the restart.
            if (!WriteLangCodeToConfig(langcode))
            {
                ((App) Application.Current).MessageBoxWriteINIFileError();
                return;
            }

            ((App)Application.Current).RestartAsAdmin();
        }

        /// <summary>
        /// Example: "fr" gives "fr-FR", while anything outside the six listed codes, including
        /// "fr-FR" itself, gives "".
        /// </summary>
        private static string MapLangCodeToCulture(string langcode)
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
	            default:
                    return "";
            }
        }
    }
}
