using System;
using System.Linq;
using System.Windows;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A cross-section of the model: its components and kind; the characteristics and the bounds
	/// are computed from the components.
	/// </summary>
	public class CrossSection : CI.DataModel.ElementWithAttributes, ICrossSection
	{
		private readonly CssComponentCollection components = new CssComponentCollection();

		public CrossSection()
		{
		}

		public CrossSection(int id, string name)
		{
			Id = id;
			Name = name;
		}

		/// <summary>
		/// Guid of the object the section was made from.
		/// </summary>
		public Guid Guid { get; set; }

		/// <summary>
		/// The full name of the cross-section, used where <see cref="Name"/> is not set.
		/// </summary>
		public string LongName { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// Name of the library profile the section was made from.
		/// </summary>
		public string ProfileName { get; set; }

		public FabricationType ManufacturingType { get; set; }

		public CrossSectionType CrossSectionType { get; set; }

		public CrossSectionType TypeOfCrossSection
		{
			get { return CrossSectionType; }
		}

		public void SetCrossSectionType(CrossSectionType crossSectionType)
		{
			CrossSectionType = crossSectionType;
		}

		public CssComponentCollection Components
		{
			get { return components; }
		}

		public ICssCharacteristics CssCharact
		{
			get { return new CssCharacteristics(components.Select(c => c.Geometry)); }
		}

		public Rect Bounds
		{
			get
			{
				var points = components.Where(c => c.Geometry?.Outline != null).SelectMany(c => CssCharacteristics.GetPoints(c.Geometry.Outline)).ToList();
				if (points.Count == 0)
				{
					return Rect.Empty;
				}

				return new Rect(new Point(points.Min(p => p.X), points.Min(p => p.Y)), new Point(points.Max(p => p.X), points.Max(p => p.Y)));
			}
		}

		/// <summary>
		/// Stress points of the section with their stress coefficients (null when none were made).
		/// </summary>
		public System.Collections.Generic.IList<GALVENO.StructModel.Libraries.CrossSection.Fibres.ICssFibre> Fibres { get; set; }

		public ICrossSection ParentRef { get; set; }

		public Guid MprlTableID { get; set; }

		public double CrossSectionRotation { get; set; }

		/// <summary>
		/// Raised with the component index and opening index (-1 for none) selected in an editor of
		/// the section.
		/// </summary>
		public event Action<int, int> ActualSelectedComponent;

		public void ActualSelectedComponentEvent(int componentIndex, int openingIndex)
		{
			ActualSelectedComponent?.Invoke(componentIndex, openingIndex);
		}
	}
}
