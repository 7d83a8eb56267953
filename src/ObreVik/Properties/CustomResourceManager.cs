/*
 * Overrides ResourceManager.GetString so that strings come first from an embedded .lng text file
 * chosen by the parent culture of the current thread, falling back to the assembly's own
 * resources. The file is loaded lazily, on the first GetString call, into a dictionary of
 * sections: each [key] header line starts an entry, and the lines after it form its value.
 * Placeholder tokens are replaced in every string returned, from either source. ExportLanguage
 * writes the loaded dictionary back out, in the same section layout, to the startup folder.
 */
using ObreVik;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Threading;

namespace ObreVik.Properties
{
    public class CustomResourceManager : System.Resources.ResourceManager
    {
        /// <summary>
        /// Set before loading, so the language is chosen once per instance, from the culture at the
        /// first GetString call. A load that fails or throws is not retried, and later calls use
        /// the base resources.
        /// </summary>
        bool IsInitialized = false;

        bool IsLanguageLoaded = false;
        Dictionary<string, string> LanguageDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Parent culture names that have an embedded file. A culture such as de-DE maps to its
        /// parent, de.
        /// </summary>
        string[] LanguagesAvailable_Internal = { "en", "de", "fr", "es", "it", "ru" };

        string[] LanguageFilesAvailable_External = { };

        public CustomResourceManager(string baseName, System.Reflection.Assembly assembly) : base(baseName, assembly)
        { }

        private void Init()
        {
            if (IsInitialized)
                return;

            IsInitialized = true;

            string langParent = CurrentParentCulture();

            if (LanguagesAvailable_Internal.Contains(langParent))
            {
                // For de, the resource opened is ObreVik.Resources.localizations.de.lng.
                IsLanguageLoaded = ReadTXTFromRessource(AppendLngExtension(langParent), ref LanguageDictionary);
            }
            else
                IsLanguageLoaded = false;
        }

        private string AppendLngExtension(string filename)
        {
            return filename + ".lng";
        }

        private string CurrentParentCulture()
        {
            return Thread.CurrentThread.CurrentCulture.Parent.ToString().ToLower();
        }

        /// <summary>
        /// The file name follows the culture at export time, while the content is whatever was
        /// loaded. Without an earlier GetString call, the dictionary is still empty. An existing
        /// file is left alone, because overwriting is off.
        /// </summary>
        public void ExportLanguage()
        {
            string langFile = AppendLngExtension(CurrentParentCulture());
            string outPath = System.IO.Path.Combine( Helpers.GetStartupFolder, langFile);

            SaveResourcesAsTextFile(outPath, LanguageDictionary);
        }

        public override string GetString(string name, CultureInfo culture)
        {
            Init();

            // A name missing from the loaded file still falls back to the base resources, so a
            // partial translation works.
            if (IsLanguageLoaded)
            {
                string output = "";
                if (LanguageDictionary.TryGetValue(name, out output))
                    return ReplacePlaceholders(output);
            }
            return ReplacePlaceholders(base.GetString(name, culture));
        }

        private string ReplacePlaceholders(string textWithPlaceholders)
        {
            textWithPlaceholders = textWithPlaceholders.Replace("#APPNAME#", ProductVersion.ProductName);
            textWithPlaceholders = textWithPlaceholders.Replace("#COPYRIGHT#", ProductVersion.Copyright);
            textWithPlaceholders = textWithPlaceholders.Replace("#URI#", ProductVersion.HomeURI);
            return textWithPlaceholders;
        }

        private bool ReadTXTFromRessource(string file, ref Dictionary<string, string> languageDictionary )
        {
            string txt = LoadTextFileFromResources(file);
            return _ReadTXT(txt, ref languageDictionary);
        }

        private bool ReadTXTFromFile(string file, ref Dictionary<string, string> languageDictionary)
        {
            string txt = LoadTextFileFromFile(file);
            return _ReadTXT(txt, ref languageDictionary);
        }

        /// <summary>
        /// Returns false on any exception, for example a duplicate section name hitting
        /// Dictionary.Add. Entries added before that stay in the dictionary, but GetString ignores
        /// them because IsLanguageLoaded stays false.
        /// </summary>
        private bool _ReadTXT(string txtString, ref Dictionary<string, string> languageDictionary )
        {
            try
            {
                // Splitting on both separators handles files with either CRLF or LF line endings.
                string[] split = txtString.Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.None);

                string key = "";
                string value = "";
                bool firstLine = true;

                foreach (string line in split)
                {
                    // ignore comments in first line
                    if (firstLine && line.Length > 0 && line.Substring(0, 1) == ";")
                        continue;


                    // section changed 
                    if (line.Length > 2 && line.Substring(0, 1) == "[" && line.Substring(line.Length - 1, 1) == "]")
                    {
                        // save setting
                        if (key != "")
                        {
                            // A header needs at least one character between the brackets, so a
                            // line [] is read as text. Reaching a new header stores the previous
                            // key with its value.
                            LanguageDictionary.Add(key, value);
                            key = value = "";
                        }

                        // create new resource
                        key = line.Substring(1, line.Length - 2);
                        firstLine = false;
                    }
                    else
                    {
                        // new line ?
                        if (value.Length > 0)
                            value += Environment.NewLine;

                        // add value line
                        value += line;

                        // Lines of a value are joined with Environment.NewLine. Blank lines at the
                        // start of a value are dropped, since nothing precedes them, but inner and
                        // trailing blank lines are kept. Example: [Hi], Hello, an empty line, then
                        // [Bye] stores Hi as Hello followed by one line break.
                        firstLine = false;
                    }
                }


                // save setting
                if (key != "")
                {
                    // The last section has no following header, so it is stored after the loop.
                    languageDictionary.Add(key, value);
                    key = value = "";
                }

                return true;
            }
            catch
            {

            }

            return false;
        }

        private bool ReadXML(string file, ref Dictionary<string, string> languageDictionary)
        {
            try
            {
                string txt = LoadTextFileFromResources(file);

                // read in strings.xml
                XmlReaderSettings settings = new XmlReaderSettings();
                using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(txt), settings))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "data")
                        {
                            XElement el = (XElement)XNode.ReadFrom(reader);
                            if (el.HasAttributes)
                            {
                                string key = el.FirstAttribute.Value;
                                string value = el.Element("value").Value;

                                languageDictionary.Add(key, value);
                            }

                        }
                    }
                    // return true if we made it through without exception
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }


        private string LoadTextFileFromResources(string filename)
        {
            using (Stream stream = this.GetType().Assembly.GetManifestResourceStream("ObreVik.Resources.localizations." + filename))
            {
                return new StreamReader(stream).ReadToEnd();
            }
        }

        private string LoadTextFileFromFile(string filename)
        {
            using (StreamReader sr = new StreamReader(filename))
            {
                return sr.ReadToEnd();
            }
        }

        string[] stopListResourceKeys = { "ApplicationName" };
        /// <summary>
        /// Writes each entry as a [key] line followed by its value, with entries separated by a
        /// single LF and no trailing line break, which is the layout _ReadTXT reads. Entries follow
        /// the dictionary's enumeration order.
        /// </summary>
        private void SaveResourcesAsTextFile(string filename, Dictionary<string, string> languageDictionary, bool overwriteExistingFile = false)
        {
            // skip if file already exists
            if (!overwriteExistingFile && System.IO.File.Exists(filename))
                return;

            using (StreamWriter sw = new StreamWriter(filename))
            {
                bool first = true;

                foreach (var key in languageDictionary.Keys)
                {
                    // Stop-listed keys are skipped together with their separator.
                    if (!stopListResourceKeys.Contains(key))
                    {
                        if (!first)
                            sw.Write("\n");

                        sw.Write(string.Format("[{0}]\n{1}", key, languageDictionary[key]));

                        first = false;
                    }
                }
            }
        }
    }
}
