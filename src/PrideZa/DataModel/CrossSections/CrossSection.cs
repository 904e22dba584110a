using PrideZa.DataModel.Common;
using PrideZa.DataModel.Common.Entities;
using PrideZa.DataModel.CrossSections.Shapes;
using PrideZa.DataModel.Materials;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace PrideZa.DataModel.CrossSections
{
	/// <summary>
	/// Base class for all cross sections.
	/// </summary>
	public abstract record CrossSection : Entity
	{
		#region Fields

		/// <summary>
		/// Only these three values live in fields of this record. EnforcedCharacteristics is read
		/// and written by name through the Entity accessors instead.
		/// </summary>
		private readonly LibraryReference? libraryReference;

		private readonly string? userName;

		/// <summary>
		/// Defaults to 0, meaning no rotation. The value is in radians, so a quarter turn is π/2 ≈
		/// 1.5708, not 90.
		/// </summary>
		private readonly double crossSectionRotation;

		#endregion

		#region Properties

		/// <summary>
		/// Mandatory properties when using enforced characteristics.<br/>
		/// </summary>
		public CrossSectionCharacteristics? EnforcedCharacteristics
		{
			// Nullable because enforced characteristics are optional. Null means no enforced
			// properties were given for this section.
			get => GetRefNullable<CrossSectionCharacteristics>(nameof(EnforcedCharacteristics));
			init => SetRef(value, nameof(EnforcedCharacteristics));
		}

		/// <summary>
		/// Reference to a cross-section in library.
		/// </summary>
		public LibraryReference? LibraryReference
		{
			get => libraryReference;
			init => libraryReference = value;
		}

		/// <summary>
		/// User-friendly display name of the cross-section.
		/// </summary>
		public string? UserName
		{
			get => userName;
			init => userName = value;
		}

		/// <summary>
		/// Rotation given in radians for general member cross-section.
		/// </summary>
		public double CrossSectionRotation
		{
			get => crossSectionRotation;
			init => crossSectionRotation = value;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Cloning constructor.
		/// </summary>
		/// <param name="original">Instance from which to copy data.</param>
		protected CrossSection(CrossSection original) : base(original)
		{
			// Copies only the fields declared in this record. EnforcedCharacteristics has no field
			// here, so this constructor never copies it.
			libraryReference = original.libraryReference;
			userName = original.userName;
			crossSectionRotation = original.crossSectionRotation;
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		protected CrossSection() : base()
		{
		}

		#endregion
	}
}
