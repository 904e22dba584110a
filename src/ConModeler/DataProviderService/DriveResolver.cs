using System.Windows.Annotations;

namespace ConModeler.DataProviderService
{
	/// <summary>
	/// Sealed type whose lone static read-only field of the same type is null.
	/// </summary>
	sealed class DriveResolver
	{
		internal static readonly DriveResolver addressID = default;
	}
}
