/*
 * Converts Tekla model data into SyneLin OpenModel objects, covering rebar catalog items,
 * reinforcement materials and the split of a user selection into beams and rebars. The rebar
 * catalog is read once into a deduplicated list by InitializeRebarItemCatalog, and
 * GetRebarItemFromCatalog then filters that list by grade and size, so the first must run before
 * the second. Rebar grades are resolved to catalog material items, then mapped to OpenModel
 * reinforcement materials. Both GetMaterialReinforcement overloads share one per-instance cache,
 * so each name is found or created once per converter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Model;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model.UI;
using PrideZa.LinkTools;
using PrideZa.Plugin;
using PrideZa.TeklaShared;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using System.Xml.Serialization;
using PrideZa.TeklaShared.Descriptors;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	// Conversions class

	public partial class TeklaToLORDEREL
	{
		internal const double LengthTolerance = 0.001;
		internal const double CoordinateTolerance = 0.001;

		private static readonly string GradeAttributeName = "";
		private static readonly string HeightKey = "";
		private static readonly string TypeAttributeName = "";
		private static readonly string FlangeThicknessKey = "";
		private static readonly string LengthAttributeName = "";
		private static readonly string DiameterAttributeName = "";
		private static readonly string AreaAttributeName = "";
		private static readonly string TaperKey = "";
		private static readonly string CatalogKeyName = "";
		private static readonly string GradeCodeName = "";
		/// <summary>
		/// Static readonly fields initialize in textual order, so GradeCodeName has its value by
		/// the time it is copied here; moving this above that field would copy null.
		/// </summary>
		private static readonly string SecondaryGradeCodeName = GradeCodeName;
		private static readonly string LengthKey = "";
		private static readonly string SlopeKey = "";
		private static readonly string DiameterKeyName = "";
		private static readonly string MaterialKeyName = CatalogKeyName;
		private static readonly string AltNameAttributeKey = "";

		/// <summary>
		/// These lists are built from the name fields above and rely on those fields initializing
		/// first, so they must stay below them.
		/// </summary>
		private static readonly ArrayList RebarPropertyKeys = new ArrayList { GradeAttributeName, HeightKey, TypeAttributeName, DiameterAttributeName, TaperKey, AreaAttributeName };
		private static readonly ArrayList GradeKeys = new ArrayList { GradeAttributeName };
		private static readonly ArrayList BoltAttributeNames = new ArrayList { DiameterKeyName, AltNameAttributeKey };
		private static readonly ArrayList DimensionAttributeNames = new ArrayList { MaterialKeyName };

		/// <summary>
		/// Static, so every converter instance shares this one list.
		/// </summary>
		private static List<RelationWeldBentPlate> WeldedBentPlateRelations = new List<RelationWeldBentPlate>();

		/// <summary>
		/// Global coordinate system at the origin, with the X axis and Y axis as its axes.
		/// </summary>
		private static readonly CoordinateSystem DefaultCoordinateSystem = new CoordinateSystem(new Point(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));

		public SyneLin.OpenModel.CountryCode CountryCode;

		private const double MillimetreToMetreFactor = 0.001;

		public ConversionIdTable ConversionPointIdTable;
		public ConversionIdTable ConversionSelectionIdTable;
		public ConversionIdTable ConversionMemberIdTable;

		ConversionDictionaryString tableReinforcement = new ConversionDictionaryString();
		int nextParameterId = 1;
		int barSequenceId = 1;


		private List<RebarItem> RebarCatalog = null;
		private readonly IDictionary<string, SyneLin.OpenModel.Material.Material> materialCache = new Dictionary<string, SyneLin.OpenModel.Material.Material>();
		private readonly IDictionary<string, SyneLin.OpenModel.CrossSection.CrossSection> crossSectionCache = new Dictionary<string, SyneLin.OpenModel.CrossSection.CrossSection>();

		ConversionDictionaryString crossSectionTable = new ConversionDictionaryString();

		ConversionDictionaryString materialIdDictionary = new ConversionDictionaryString();


		/// <summary>
		/// Prints up to eight decimals and drops trailing zeros, so 1.5 prints as "1.5" and 2.0 as
		/// "2".
		/// </summary>
		internal const string NumberFormatPattern = "0.########"; 

		internal const double PointTolerance = 0.0001;

		public ConversionDictionaryString TableReinforcement { get => tableReinforcement; set { tableReinforcement = value; } }

		public int GetTableReinforcement(int id, int index)
		{
			// Builds the key as id, "#", index, so id 12 and index 3 look up "12#3".
			return tableReinforcement.GetId(id.ToString() + "#" + index.ToString());
		}


		private double ToMetres(double millimeters)
		{
			// For example, 2500 mm becomes 2.5 m.
			return millimeters * MillimetreToMetreFactor;
		}

				

		/// <summary>
		/// Determines whether the vectors are parallel.
		/// </summary>
		/// <param name="v1">The v1.</param>
		/// <param name="v2">The v2.</param>
		/// <returns></returns>
		private static bool AreVectorsParallel(Vector v1, Vector v2)
		{
			// The dot product equals ±1 only for unit-length vectors that point the same or the
			// opposite way, so both inputs must be normalized and opposite directions count as
			// parallel.
			double dot = Vector.Dot(v1, v2);
			return Math.Abs(1 - Math.Abs(dot)) < 1e-06;
		}





		#region Rebar processing
		public void InitializeRebarItemCatalog()
		{
			this.RebarCatalog = ImportRebarItemCatalog();
		}

		public static List<RebarItem> ImportRebarItemCatalog()
		{
			// Stays null when the catalog is not connected or has no rebar items, so callers must
			// handle null as well as a list.
			List<RebarItem> listOfRebarsFromCatalog = null;
			var catalogHandler = new CatalogHandler();
			if (catalogHandler.GetConnectionStatus())
			{
				RebarItemEnumerator rebarItemEnumerator = catalogHandler.GetRebarItems();
				if (rebarItemEnumerator.GetSize() > 0)
				{
					listOfRebarsFromCatalog = new List<RebarItem>();
					while (rebarItemEnumerator.MoveNext())
					{
						RebarItem rebarItem = rebarItemEnumerator.Current;
						// Contains only skips the same item seen twice, and the loop below also
						// drops any item whose grade, size and catalog page match one already
						// kept, so the first of each such triple wins.
						if (!listOfRebarsFromCatalog.Contains(rebarItem))
						{
							bool addRebar = true;
							for (int i = 0; i < listOfRebarsFromCatalog.Count; i++)
							{
								if (string.Equals(listOfRebarsFromCatalog[i].Grade, rebarItem.Grade))
								{
									if (string.Equals(listOfRebarsFromCatalog[i].Size, rebarItem.Size))
									{
										if (string.Equals(listOfRebarsFromCatalog[i].ParentCatalogPage, rebarItem.ParentCatalogPage))
										{
											addRebar = false;
											break;
										}
									}
								}
							}

							if (addRebar)
							{
								listOfRebarsFromCatalog.Add(rebarItem);
							}
						}
					}
				}
			}

			return listOfRebarsFromCatalog;
		}

		public List<RebarItem> GetRebarItemFromCatalog(string grade, string size)
		{
			List<RebarItem> listOfRebarItems = new List<RebarItem>();
			if (this.RebarCatalog == null)
			{
				// Null means the catalog was never loaded or could not be read, while an empty
				// list means no item matched grade and size.
				return null;
			}
			foreach (RebarItem rebarItem in this.RebarCatalog)
			{
				if (string.Equals(rebarItem.Grade, grade))
				{
					if (string.Equals(rebarItem.Size, size))
					{
						if (!listOfRebarItems.Contains(rebarItem))
						{
							listOfRebarItems.Add(rebarItem);
						}
					}
				}
			}
			return listOfRebarItems;
		}

		public static SyneLin.OpenModel.Model.RebarGeneralType GetRebarItemFromCatalogType(RebarItem rebarItem)
		{
			SyneLin.OpenModel.Model.RebarGeneralType type = SyneLin.OpenModel.Model.RebarGeneralType.Undefined;
			// The page name must match exactly and case-sensitively; items from any other page
			// stay Undefined.
			if (string.Equals(rebarItem.ParentCatalogPage, "Steel_Reinforcement_Bars_EN.pcb"))
			{
				type = SyneLin.OpenModel.Model.RebarGeneralType.Ribbed;
			}
			else if (string.Equals(rebarItem.ParentCatalogPage, "Plain_Reinforcement_Bars_EN.pcb"))
			{
				type = SyneLin.OpenModel.Model.RebarGeneralType.Plain;
			}
			return type;
		}


		public static MaterialItem GetRebarMaterialItem(Reinforcement rebar)
		{
			// check if rebar
			if (rebar == null)
			{
				// A null rebar gives null, just like an empty grade in the overload below.
				return null;
			}

			return GetRebarMaterialItem(rebar.Grade);
		}

		public static MaterialItem GetRebarMaterialItem(string grade)
		{
			// Returns before opening a catalog connection, so an empty grade costs no catalog
			// scan.
			if (String.IsNullOrEmpty(grade))
			{ 
				return null;
			}
			MaterialItem material = null;
			CatalogHandler catalogHandler = new CatalogHandler();
			if (catalogHandler.GetConnectionStatus())
			{
				MaterialItemEnumerator materialItemEnumerator = catalogHandler.GetMaterialItems();
				if (materialItemEnumerator.GetSize() > 0)
				{
					// The first material whose specification exactly equals the grade is returned;
					// null if none matches or the catalog is not connected.
					while (materialItemEnumerator.MoveNext())
					{
						MaterialItem catalogMaterial = materialItemEnumerator.Current;
						if (string.Equals(catalogMaterial.MaterialSpecification, grade))
						{
							material = catalogMaterial;
							break;
						}
					}
				}
			}
			return material;


		}

		public SyneLin.OpenModel.Material.Material GetMaterialReinforcement(SyneLin.OpenModel.OpenModel openStructModel, MaterialItem rebarMaterialItem)
		{ 
			// The cache is checked first, then the model's reinforcement materials by
			// case-insensitive name, and only then is a new material made. Cache keys are
			// case-sensitive, so "B500B" and "b500b" get separate entries that can point to the
			// same model material.
			if (materialCache.TryGetValue(rebarMaterialItem.MaterialSpecification, out SyneLin.OpenModel.Material.Material foundMaterial))
			{
				return foundMaterial;
			}
			// default mat reinforcements
			foundMaterial = openStructModel.MatReinforcement.Find(reinfMat => string.Equals(reinfMat.Name, rebarMaterialItem.MaterialSpecification, StringComparison.InvariantCultureIgnoreCase));
			
			if(foundMaterial == null)
			{
				foundMaterial = CreateMaterialFromItem(openStructModel, rebarMaterialItem);
			}
			// Add cannot hit a duplicate key here, because a cached key would already have
			// returned above.
			materialCache.Add(rebarMaterialItem.MaterialSpecification, foundMaterial);
			return foundMaterial;
		}

		public SyneLin.OpenModel.Material.Material GetMaterialReinforcement(SyneLin.OpenModel.OpenModel openStructModel, string materialName)
		{
			// Same lookup order as the overload above, keyed by the plain name instead of a
			// catalog item, and sharing its cache.
			if (materialCache.TryGetValue(materialName, out SyneLin.OpenModel.Material.Material foundMaterial))
			{
				return foundMaterial;
			}
			// default mat reinforcements
			foundMaterial = openStructModel.MatReinforcement.Find(reinfMat => string.Equals(reinfMat.Name, materialName, StringComparison.InvariantCultureIgnoreCase));

			if (foundMaterial == null)
			{
				foundMaterial = CreateMaterialFromName(openStructModel, materialName);
			}
			materialCache.Add(materialName, foundMaterial);
			return foundMaterial;
		}

		private SyneLin.OpenModel.Material.Material CreateMaterialFromName(SyneLin.OpenModel.OpenModel openStructuralModel, string materialName)
		{
			// Only the grade name is set on the Tekla material before it is turned into an
			// OpenModel material.
			Material materialSteel = new Material();
			materialSteel.MaterialString = materialName;
			return CreateReinforcementMaterial(openStructuralModel, materialSteel);
		}

		private SyneLin.OpenModel.Material.Material CreateMaterialFromItem(SyneLin.OpenModel.OpenModel openStructuralModel, MaterialItem materialItem)
		{
			// rebar material
			string name = materialItem.MaterialSpecification;
			Material materialSteel = new Material();
			materialSteel.MaterialString = name;
			return CreateReinforcementMaterial(openStructuralModel, materialSteel);
		}
		#endregion

		public Tuple<List<Beam>, List<Reinforcement>> GetSelectedRebarAndBeams(ModelObjectEnumerator selectedObjects)
		{
			// check for null
			if (selectedObjects == null)
			{
				// A null enumerator returns null instead of a pair of empty lists.
				return null;
			}

			List<Beam> beams = new List<Beam>();
			List<Reinforcement> reinforcements = new List<Reinforcement>();

			// obtain all selected objects
			foreach (var myObject in selectedObjects)
			{
				// if not null
				if (myObject != null)
				{
					// if is beam
					if (myObject is Beam)
					{
						// Beams and rebars keep the order in which the enumerator returned them;
						// other object types are dropped.
						beams.Add(myObject as Beam);
					}
					// if is rebar
					else if (myObject is Reinforcement)
					{
						reinforcements.Add(myObject as Reinforcement);
					}
				}
			}

			return new Tuple<List<Beam>, List<Reinforcement>>(beams, reinforcements);
		}
	}
}
