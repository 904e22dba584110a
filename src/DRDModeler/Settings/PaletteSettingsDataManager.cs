/*
 * Stores palette settings as an XML string in an application settings store and reads them back.
 * Save serializes PaletteSettingData into the "Preferences" entry and commits the store. Load
 * deserializes that same entry, and Default deserializes the separate "Preferences12" entry. All
 * three go through the Settings property, so the store it resolves to at call time is the one
 * used.
 */
using System.IO;
using System.Text;
using System.Xml;

using System.Xml.Serialization;

namespace DRDModeler.Settings {
    public static class PaletteSettingsDataManager
    {
        /// <summary>
        /// Store assigned through Settings; while null, the property falls back to
        /// MyPaletteSettingsConnection.Default.
        /// </summary>
        private static System.Configuration.ApplicationSettingsBase settings;

        public static System.Configuration.ApplicationSettingsBase Settings
        {
            get
            {
                return settings ?? MyPaletteSettingsConnection.Default;
            }
            // Assigning null restores the fallback store.
            set => settings = value;
        }
    
        public static void Save(SyneLin.DRDesignPresenter.PaletteSettingData data)
        {
            var serializer = new XmlSerializer(typeof(SyneLin.DRDesignPresenter.PaletteSettingData));
            StringBuilder sb = new StringBuilder();
            using (StringWriter textWriter = new StringWriter(sb))
            {
                serializer.Serialize(textWriter, data);
                Settings["Preferences"] = sb.ToString();
                // Commits the in-memory entry; without this call the new XML is not persisted.
                Settings.Save();
            };
        }



        /// <summary>
        /// Read the data and converting it into PaletteSettingData grid class
        /// </summary>
        /// <returns></returns>
        public static SyneLin.DRDesignPresenter.PaletteSettingData Load()
        {
            SyneLin.DRDesignPresenter.PaletteSettingData data = null;

            // A missing or non-string entry gives null here, and the StringReader constructor then
            // throws ArgumentNullException.
            var strPref = Settings["Preferences"] as string;
            var strSerializer = new XmlSerializer(typeof(SyneLin.DRDesignPresenter.PaletteSettingData));
            using (var xmlReader = XmlReader.Create(new System.IO.StringReader(strPref)))
            {                
                // Deserialize throws InvalidOperationException when the stored XML does not match
                // PaletteSettingData.
                data = strSerializer.Deserialize(xmlReader) as SyneLin.DRDesignPresenter.PaletteSettingData;
            };

            return data;
        }



        /// <summary>
        /// Read the default data and converting it into PaletteSettingData grid class
        /// </summary>
        /// <returns></returns>
        public static SyneLin.DRDesignPresenter.PaletteSettingData Default()
        {
            SyneLin.DRDesignPresenter.PaletteSettingData data = null;

            // Same steps as Load but on "Preferences12", which Save never writes, so the result
            // stays independent of saved changes.
            var strPref = Settings["Preferences12"] as string;
            var strSerializer = new XmlSerializer(typeof(SyneLin.DRDesignPresenter.PaletteSettingData));
            using (var xmlReader = XmlReader.Create(new System.IO.StringReader(strPref)))
            {
                data = strSerializer.Deserialize(xmlReader) as SyneLin.DRDesignPresenter.PaletteSettingData;
            };

            return data;
        }
    }
}
