/*
 * Stores and restores the steel and concrete palette settings as XML text in the connection
 * plug-in registry category. Each save serializes the palette with XmlSerializer into a string,
 * writes it under a fixed value name and then asks SettingsManager to save that category. Each
 * load or default read gets a string from an AppRegistry getter and returns null when there is
 * none. Otherwise it deserializes the string into the matching palette type. Steel uses the
 * PaletteSettingData resolved from the imported namespaces and concrete uses the DRDesignPresenter
 * type, so their XML layouts differ.
 */
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using ConModeler.CheckerPart.RS;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionPresenter;
using CI.CommonUI;
using SyneLin.ConnectionService;

namespace SyneLin.WsBase.Settings
{
	public static class SharedSettingsDataManager
	{
		public static void SaveSteelPalette(PaletteSettingData data)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(PaletteSettingData));
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			var sw = new StringWriter(sb);

			// The StringWriter writes into sb, so the whole XML document ends up as one string for
			// a single registry value.
			xmlSerializer.Serialize(sw, data);
			AppRegistry.SetValue(RegistryCategoryNames.ConnectionPlugIn(), "SteelPaletteSettings", sb.ToString());
			// SaveRegistrySettings is called after SetValue so the saved category includes the new
			// palette string.
			SettingsManager.SaveRegistrySettings(RegistryCategoryNames.ConnectionPlugIn());

			sw.Dispose();
		}

		public static PaletteSettingData LoadSteelPalette()
		{
			string paletteSettingsString = AppRegistry.GetSteelPaletteSettings(RegistryCategoryNames.ConnectionPlugIn());
			// A missing string gives null rather than an empty palette, while malformed XML makes
			// Deserialize throw InvalidOperationException instead.
			if (paletteSettingsString == null)
			{
				return null;
			}
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(PaletteSettingData));
			XmlReader reader = XmlReader.Create(new StringReader(paletteSettingsString));
			return xmlSerializer.Deserialize(reader) as PaletteSettingData;
		}

		public static PaletteSettingData DefaultSteelPalette()
		{
			// Parsing matches LoadSteelPalette, but the text comes from the default-settings
			// getter rather than the saved-settings getter.
			string paletteSettingsString = AppRegistry.GetDefaultSteelPaletteSettings(RegistryCategoryNames.ConnectionPlugIn());
			if (paletteSettingsString == null)
			{
				return null;
			}
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(PaletteSettingData));
			XmlReader reader = XmlReader.Create(new StringReader(paletteSettingsString));
			return xmlSerializer.Deserialize(reader) as PaletteSettingData;
		}

		public static void SaveConcretePalette(SyneLin.DRDesignPresenter.PaletteSettingData data)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(SyneLin.DRDesignPresenter.PaletteSettingData));
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			var sw = new StringWriter(sb);

			xmlSerializer.Serialize(sw, data);
			// The concrete palette uses a value name separate from the steel one, so the two
			// strings are kept apart.
			AppRegistry.SetValue(RegistryCategoryNames.ConnectionPlugIn(), "ConcretePaletteSettings", sb.ToString());
			SettingsManager.SaveRegistrySettings(RegistryCategoryNames.ConnectionPlugIn());

			sw.Dispose();
		}

		public static SyneLin.DRDesignPresenter.PaletteSettingData LoadConcretePalette()
		{
			string paletteSettingsString = AppRegistry.GetConcretePaletteSettings(RegistryCategoryNames.ConnectionPlugIn());
			if (paletteSettingsString == null)
			{
				return null;
			}
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(SyneLin.DRDesignPresenter.PaletteSettingData));
			XmlReader reader = XmlReader.Create(new StringReader(paletteSettingsString));
			return xmlSerializer.Deserialize(reader) as SyneLin.DRDesignPresenter.PaletteSettingData;
		}

		public static SyneLin.DRDesignPresenter.PaletteSettingData DefaultConcretePalette()
		{
			// Like DefaultSteelPalette, but reads the concrete default string and deserializes it
			// into the DRDesignPresenter type.
			string paletteSettingsString = AppRegistry.GetDefaultConcretePaletteSettings(RegistryCategoryNames.ConnectionPlugIn());
			if (paletteSettingsString == null)
			{
				return null;
			}
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(SyneLin.DRDesignPresenter.PaletteSettingData));
			XmlReader reader = XmlReader.Create(new StringReader(paletteSettingsString));
			return xmlSerializer.Deserialize(reader) as SyneLin.DRDesignPresenter.PaletteSettingData;
		}
	}
}
