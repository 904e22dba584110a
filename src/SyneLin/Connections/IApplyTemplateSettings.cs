/*
 * The two material names are read-only, while callers can reassign the profile, the stiffening
 * section and UseMatFromOrigin.
 */
namespace SyneLin.Connections
{
	public interface IApplyTemplateSettings
	{
		string PlateMaterial { get; }

		string WeldMaterial { get; }

		string ProfileName { get; set; }

		string StiffMemberCrossSectionName { get; set; }

		bool UseMatFromOrigin { get; set; }
	}
}
