using System.Globalization;
using System.Threading;
using ObreVik.Properties;
using Xunit;

namespace ObreVik.Tests
{
    public class LanguageTests
    {
        private static string GetString(string culture, string key)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                return new CustomResourceManager("ObreVik.Properties.Resources", typeof(CustomResourceManager).Assembly).GetString(key);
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
    }
}
