using System.Configuration;

namespace ValroTra.Properties
{
	/// <summary>User settings of the application, kept in the user's settings file.</summary>
	public sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());

		/// <summary>Name of the unit system projects are opened in (a value of EUnitSystem).</summary>
		[UserScopedSetting]
		[DefaultSettingValue("SI")]
		public string UnitSystem
		{
			get => (string)this[nameof(UnitSystem)];
			set => this[nameof(UnitSystem)] = value;
		}
	}
}
