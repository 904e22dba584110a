using System.Configuration;

namespace DRDModeler.Settings
{
	/// <summary>
	/// User settings of the detail design modeler's result palettes, kept in the user's settings
	/// file: the palette preferences as XML and the default palette preferences as XML.
	/// </summary>
	public sealed class MyPaletteSettingsConnection : ApplicationSettingsBase
	{
		public static MyPaletteSettingsConnection Default { get; } = (MyPaletteSettingsConnection)Synchronized(new MyPaletteSettingsConnection());

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Preferences
		{
			get => (string)this[nameof(Preferences)];
			set => this[nameof(Preferences)] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Preferences12
		{
			get => (string)this[nameof(Preferences12)];
			set => this[nameof(Preferences12)] = value;
		}
	}
}
