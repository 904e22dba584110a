using CI.ProjectData;
using CI.Units;
using GALVENO.StructModel.Structure.FireExposure;
using PrideZa.Public;
using SyneLin.WsLibCssService;

namespace PrideZa.SettingsStore.SharedSettingsFactory
{
	/// <summary>
	/// Makes the shared application settings of a project (the settings the connection and member
	/// checks read through <see cref="IAppSettings.GetSettings"/>) for a design code and unit system,
	/// reading stored settings through the blob storage.
	/// </summary>
	public interface ISharedSettingsFactory
	{
		/// <summary>
		/// The application settings for the design code, unit system and fire resistance class.
		/// The two flags are passed on as the callers give them (the project editor passes its
		/// multi-user flag first).
		/// </summary>
		IAppSettings CreateApplicationSettings(CodeType designCode, EUnitSystem unitSystem, bool multiuser, bool flag, IBlobStorage blobStorage, FireResistanceClassType fireResistanceClass);
	}
}
