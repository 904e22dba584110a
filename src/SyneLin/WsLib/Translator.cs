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

        public static string CrossSection => SafeGetValue(nameof(CrossSection));
        public static string GeneralItem => SafeGetValue(nameof(GeneralItem));
        public static string Height => SafeGetValue(nameof(Height));
        public static string UpperFlWidth => SafeGetValue(nameof(UpperFlWidth));
        public static string BottomFlWidth => SafeGetValue(nameof(BottomFlWidth));
        public static string UpperFlThickness => SafeGetValue(nameof(UpperFlThickness));
        public static string BottomFlThickness => SafeGetValue(nameof(BottomFlThickness));
        public static string WebThickness => SafeGetValue(nameof(WebThickness));
        public static string Material => SafeGetValue(nameof(Material));
        public static string MaterialItem => SafeGetValue(nameof(MaterialItem));
    }
}
