/*
 * Describes a connection member as an immutable record with a required name, a cross-section
 * reference with Y and Z mirror flags, and a geometry made of a geometric type, a definition mode,
 * three angles, three offsets and an alignment.
 */
using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.CrossSections;

namespace PrideZa.DataModel.Connection.Entities
{
	public record Member : Entity
	{
		public required string Name { get; init; }

		#region Definition

		public CrossSection CrossSection
		{
			// Unlike the plain init properties, the cross-section goes through the base Entity's
			// GetRef and SetRef helpers.
			get => GetRef<CrossSection>();
			init => SetRef(value);
		}

		public bool MirrorY { get; init; }

		public bool MirrorZ { get; init; }
		#endregion

		#region Geometry

		public GeometricType GeometricType { get; init; }

		public MemberDefinitionType DefinedBy { get; init; }

		public double Direction { get; init; }

		public double Pitch { get; init; }

		public double Rotation { get; init; }

		public double OffsetEx { get; init; }

		public double OffsetEy { get; init; }

		public double OffsetEz { get; init; }

		public MemberAlignment Align { get; init; }

		#endregion
	}
}
