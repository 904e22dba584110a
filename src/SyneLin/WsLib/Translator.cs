using System.Resources;

namespace SyneLin.WsLib
{
    /// <summary>Texts of the library items in the language of the user interface, by key.</summary>
    public static class Translator
    {
        private static readonly ResourceManager Texts = new ResourceManager(typeof(Translator).FullName, typeof(Translator).Assembly);

        /// <summary>The text of the key, or the key itself where no text is found.</summary>
        public static string SafeGetValue(string key)
        {
            try
            {
                return Texts.GetString(key) ?? key;
            }
            catch (MissingManifestResourceException)
            {
                return key;
            }
        }
    }
}
