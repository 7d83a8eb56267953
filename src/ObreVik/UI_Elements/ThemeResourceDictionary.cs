/*
 * Switches the application's theme through an attached property that holds a pair of URIs. Setting
 * the property on a FrameworkElement loads the dictionary at the add URI and inserts it at the
 * front of the application's merged dictionaries. It then removes every merged dictionary whose
 * Source equals the remove URI. A null value inserts and removes nothing, and every edit goes to
 * Application.Current.Resources rather than to the element.
 */
using System;
using System.Windows;
using System.Linq;

namespace ObreVik.UI_Elements
{
    public class ThemeResourceDictionary : ResourceDictionary
    {
        // Needed so xaml "knows" what we are, otherwise it would just be a ResourceDictionary, derived from another one.
    }

    /// <summary>
    /// Holds the dictionary to load (add) and the Source to match when removing (remove).
    /// </summary>
    public class ThemeUris
    {
        public Uri add;
        public Uri remove;
    }        

    public class ThemeSelector : DependencyObject
    {
        public static readonly DependencyProperty CurrentThemeDictionaryProperty =
           DependencyProperty.RegisterAttached("CurrentThemeDictionary", typeof(ThemeUris), typeof(ThemeSelector), new UIPropertyMetadata(null, CurrentThemeDictionaryChanged));

        public static ThemeUris GetCurrentThemeDictionary(DependencyObject obj)
        {
            return (ThemeUris)obj.GetValue(CurrentThemeDictionaryProperty);
        }

        public static void SetCurrentThemeDictionary(DependencyObject obj, ThemeUris value)
        {
            obj.SetValue(CurrentThemeDictionaryProperty, value);
        }

        private static void CurrentThemeDictionaryChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj is FrameworkElement)
            {
                ApplyTheme(obj as FrameworkElement, GetCurrentThemeDictionary(obj));
            }
        }

        private static void ApplyTheme(FrameworkElement targetElement, ThemeUris dictionaryUri)
        {
            if (targetElement == null)
            {
                return;
            }

            ResourceDictionary themeDictionary = null;

            if (dictionaryUri != null)
            {
                themeDictionary = new ResourceDictionary();
                themeDictionary.Source = dictionaryUri.add;
                // Index 0 puts it first, and later merged dictionaries win on duplicate keys, so
                // the existing dictionaries keep precedence over it.
                Application.Current.Resources.MergedDictionaries.Insert(0, themeDictionary);
            }

            foreach (ResourceDictionary dictionary in
                (from dictionary in Application.Current.Resources.MergedDictionaries.OfType<ResourceDictionary>()
                 select dictionary).ToList())      //Kopie erzeugen, da sich die Liste der MergedDictionaries ändert.
            {
                // Every dictionary whose Source equals remove is dropped, not just the first
                // match.
                if (dictionaryUri != null && dictionary.Source == dictionaryUri.remove)
                {
                    Application.Current.Resources.MergedDictionaries.Remove(dictionary);
                }
            }

        }
    }
}
