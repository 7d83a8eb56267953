using System.Globalization;
using System.IO;
using System.Threading;
using ObreVik.Properties;
using Xunit;

namespace ObreVik.Tests
{
    public class LanguageTests
    {
        private static string GetString(string culture, string key, bool export = false)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                CustomResourceManager manager = new CustomResourceManager("ObreVik.Properties.Resources", typeof(CustomResourceManager).Assembly);
                string text = manager.GetString(key);
                if (export)
                    manager.ExportLanguage();
                return text;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void English_ReplacesThePlaceholders()
        {
            Assert.Equal(ProductVersion.ProductName, GetString("en-US", "ApplicationName"));
            Assert.Equal("Privacy", GetString("en-US", "Category_Privacy"));
        }

        [Fact]
        public void German_ComesFromItsLanguageFile()
        {
            Assert.Equal("Datenschutz", GetString("de-DE", "Category_Privacy"));
            Assert.StartsWith(ProductVersion.ProductName, GetString("de-DE", "MainWindow_Title"));
        }

        [Fact]
        public void ExportLanguage_WritesTheLoadedLanguageInTheFileFormat()
        {
            string file = Path.Combine(Helpers.GetStartupFolder, "fr.lng");
            System.IO.File.Delete(file);
            try
            {
                GetString("fr-FR", "Category_Privacy", true);
                string text = System.IO.File.ReadAllText(file);
                Assert.Contains("[Category_Privacy]\nConfidentialité\n[", text);
                Assert.Contains("[MainWindow_Title]\n#APPNAME# - ", text);
                Assert.DoesNotContain("[ApplicationName]", text);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
