using System.Configuration;

namespace SyneLin.WsBase.Properties
{
    /// <summary>User settings shared by the suite's applications, kept in the user's settings file.</summary>
    public sealed class SharedAppSettings : ApplicationSettingsBase
    {
        public static SharedAppSettings Default { get; } = (SharedAppSettings)Synchronized(new SharedAppSettings());

        /// <summary>Name of the unit system new projects start with.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("SI")]
        public string DefaultUnitSystem
        {
            get => (string)this[nameof(DefaultUnitSystem)];
            set => this[nameof(DefaultUnitSystem)] = value;
        }

        /// <summary>Favourite cross-sections as XML.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FavoritesCrossSections
        {
            get => (string)this[nameof(FavoritesCrossSections)];
            set => this[nameof(FavoritesCrossSections)] = value;
        }
    }
}
