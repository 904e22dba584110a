/*
 * Reads reinforcement items and materials from the Tekla catalog and resolves them to OpenModel
 * reinforcement materials, caching each material by name. Sorts a Tekla selection into beams and
 * reinforcement, and holds the tolerances, resource-string keys, id tables and caches that the
 * rest of the conversion class shares. InitializeRebarItemCatalog must run before
 * GetRebarItemFromCatalog, which otherwise returns null. Both GetMaterialReinforcement overloads
 * share one cache, so a name found or created once is reused for the lifetime of the converter.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using App.Singletons;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Model;
using PrideZa.LinkTools;
using PrideZa.Plugin;
using PrideZa.TeklaShared.Descriptors;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Beam = Tekla.Structures.Model.Beam;
using CrossSection = SyneLin.OpenModel.CrossSection.CrossSection;
using Material = SyneLin.OpenModel.Material.Material;
using Point = Tekla.Structures.Geometry3d.Point;
using Reinforcement = Tekla.Structures.Model.Reinforcement;
using TeklaMaterial = Tekla.Structures.Model.Material;

#endregion

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Filled by InitializeRebarItemCatalog; stays null until then, and also when the catalog
		/// is unreachable or empty.
		/// </summary>
		private List<RebarItem> rebarItemCatalog;

		internal const double LengthTolerance = 0.001;

		internal const double CoordinateTolerance = 0.001;

		/// <summary>
		/// Parameter keys are looked up once through ResourceStrings and kept for the life of the
		/// type.
		/// </summary>
		private static readonly string ParameterKeyC = ResourceStrings.Get(8053);

		private static readonly string ParameterKeyB = ResourceStrings.Get(8064);

		private static readonly string FlangeThicknessKey = ResourceStrings.Get(8077);

		private static readonly string DiameterKey = ResourceStrings.Get(8110);

		private static readonly string TaperKey = ResourceStrings.Get(8147);

		private static readonly string ShapeKey = ResourceStrings.Get(8184);

		private static readonly string InnerWidthKey = ResourceStrings.Get(8211);

		private static readonly string CountKey = ResourceStrings.Get(8246);

		private static readonly string DiameterKey2 = ResourceStrings.Get(8281);

		private static readonly string TypeKey = ResourceStrings.Get(8298);

		private static readonly string LengthKey = ResourceStrings.Get(8298);

		private static readonly string SlopeKey = ResourceStrings.Get(8329);

		private static readonly string OffsetKey = ResourceStrings.Get(8360);

		private static readonly string profileNameKey = ResourceStrings.Get(8379);

		private static readonly string boltDiameterKey = ResourceStrings.Get(8281);

		private static readonly string alternateProfileNameKey = ResourceStrings.Get(8390);

		/// <summary>
		/// Names grouped for the reinforcement property query; the order of entries is kept as
		/// listed.
		/// </summary>
		private static readonly ArrayList RebarPropertyNames = new ArrayList { ParameterKeyC, ParameterKeyB, FlangeThicknessKey, ShapeKey, CountKey, InnerWidthKey };

		private static readonly ArrayList AttributeNames = new ArrayList { ParameterKeyC };

		private static readonly ArrayList boltPropertyNames = new ArrayList { profileNameKey, alternateProfileNameKey };

		private static readonly ArrayList boltDimensionNames = new ArrayList { boltDiameterKey };

		private static List<RelationWeldBentPlate> relationWeldBentPlateList = null;

		/// <summary>
		/// Global frame with origin at zero, X along (1,0,0) and Y along (0,1,0).
		/// </summary>
		private static readonly CoordinateSystem ModelCoordinateSystem = new CoordinateSystem(new Point(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), new Vector(0.0, 1.0, 0.0));

		public CountryCode CountryCode;

		private const double PlateTolerance = 0.001;

		public ConversionIdTable ConversionPointIdTable;

		public ConversionIdTable ConversionSelectionIdTable;

		public ConversionIdTable ConversionMemberIdTable;

		/// <summary>
		/// Prints up to eight decimal places and drops trailing zeros, so 1.50 becomes "1.5" and
		/// 2.0 becomes "2".
		/// </summary>
		internal const string DecimalFormat = "0.########";

		internal const double Tolerance = 0.0001;

		private ConversionDictionaryString tableReinforcement = new ConversionDictionaryString();

		private int componentCounter = 1;

		private int materialCounter = 1;

		/// <summary>
		/// Keyed by material name and shared by both GetMaterialReinforcement overloads, so a
		/// material is searched or created at most once per name.
		/// </summary>
		private readonly IDictionary<string, Material> materialCache = new Dictionary<string, Material>();

		private readonly IDictionary<string, CrossSection> crossSectionCache = new Dictionary<string, CrossSection>();

		private ConversionDictionaryString tableCrossSection = new ConversionDictionaryString();

		private ConversionDictionaryString tableMaterials = new ConversionDictionaryString();

		public TeklaToLORDEREL()
		{
		}

		public global::PrideZa.Plugin.ConversionDictionaryString TableReinforcement
		{
			get { return tableReinforcement; }
			set { tableReinforcement = value; }
		}

		/// <summary>
		/// The lookup key joins id and index with an underscore, e.g. id 12 and index 3 look up
		/// "12_3".
		/// </summary>
		public int GetTableReinforcement(int id, int index) => TableReinforcement.GetId($"{id}_{index}");

		/// <summary>
		/// Scales by 0.001, e.g. 2500 becomes 2.5.
		/// </summary>
		private double ConvertToMetres(double value) => value * 0.001;

		/// <summary>
		/// True when the vectors are parallel or opposite, since the absolute dot product is
		/// compared with 1. (1,0,0) and (-1,0,0) give |1 - 1| = 0 and match. The test assumes unit
		/// vectors: (2,0,0) against itself gives |1 - 4| = 3 and does not match.
		/// </summary>
		private static bool AreSameDirection(Vector vl, Vector vg)
		{
			var angFromMinusOne = Math.Abs(1.0 - Math.Abs(vl.Dot(vg)));

			return angFromMinusOne < 1e-06;
		}

		public void InitializeRebarItemCatalog()
		{
			rebarItemCatalog = ImportRebarItemCatalog();
		}

		/// <summary>
		/// Returns null when the catalog connection fails or holds no rebar items. An item is
		/// skipped when Contains finds it, or when an earlier item has the same Name, Size and
		/// Grade, so the first of any such triple wins.
		/// </summary>
		public static List<RebarItem> ImportRebarItemCatalog()
		{
			List<RebarItem> items = null;
			// Create catalog object handler
			var catalogHandler = new CatalogHandler();
			if (catalogHandler.GetConnectionStatus())
			{
				// Use catalog object handler to return an overall catalog content
				RebarItemEnumerator catalogEnumerator = catalogHandler.GetRebarItems();
				if (catalogEnumerator.GetSize() > 0)
				{
					items = new List<RebarItem>();
					while (catalogEnumerator.MoveNext())
					{
						var item = catalogEnumerator.Current;
						if (!items.Contains(item))
						{
							bool isBreak = false;
							for (int i = 0; i < items.Count; i++)
							{
								if (items[i].Name == item.Name &&
								    (items[i].Size == item.Size &&
								    items[i].Grade == item.Grade))
								{
									isBreak = true;
									break;
								}
							}

							if(!isBreak)
								items.Add(item);
						}
					}
				}
			}

			return items;
		}

		/// <summary>
		/// Returns null if the catalog was never loaded, and an empty list when nothing matches.
		/// The grade argument is compared with each item's Name, and size with its Size.
		/// </summary>
		public List<RebarItem> GetRebarItemFromCatalog(string grade, string size)
		{
			var rebarItems = new List<RebarItem>();
			if (rebarItemCatalog == null)
				return null;

			foreach (var item in rebarItemCatalog)
			{
				if (item.Name == grade)
				{
					if (item.Size == size)
					{
						if (!rebarItems.Contains(item))
							rebarItems.Add(item);
					}
				}
			}

			return rebarItems;
		}

		/// <summary>
		/// A Grade of "Circle" maps to Helical and "Rectangle" to Transverse. Any other value,
		/// including null, stays Longitudinal.
		/// </summary>
		public static RebarGeneralType GetRebarItemFromCatalogType(RebarItem rebarItem)
		{
			var type = RebarGeneralType.Longitudinal;

			if (rebarItem.Grade == "Circle")
				type = RebarGeneralType.Helical;
			else if (rebarItem.Grade == "Rectangle")
				type = RebarGeneralType.Transverse;

			return type;
		}

		public static MaterialItem GetRebarMaterialItem(Reinforcement rebar)
		{
			if (rebar == null)
				return null;

			var grade = rebar.Grade;
			return GetRebarMaterialItem(grade);
		}

		/// <summary>
		/// Null or empty grades return null without opening the catalog. The scan stops at the
		/// first material whose name equals the grade, and yields null if the connection fails or
		/// nothing matches.
		/// </summary>
		public static MaterialItem GetRebarMaterialItem(string grade)
		{
			if (string.IsNullOrEmpty(grade))
				return null;

			MaterialItem materialItem = null;
			//Create catalog object handler
			CatalogHandler catalogHandler = new CatalogHandler();

			if (catalogHandler.GetConnectionStatus())
			{
				//Use catalog object handler to return an overall catalog content
				MaterialItemEnumerator catalogEnumerator = catalogHandler.GetMaterialItems();
				if (catalogEnumerator.GetSize() > 0)
				{
					while (catalogEnumerator.MoveNext())
					{
						var matItemFromEnumerator = catalogEnumerator.Current;
						if (matItemFromEnumerator.MaterialName == grade)
						{
							materialItem = matItemFromEnumerator;
							break;
						}
					}
				}
			}

			return materialItem;
		}

		/// <summary>
		/// rebarMaterialItem must not be null, because its MaterialName is read at once. Lookup
		/// order is the cache, then the model's existing reinforcement materials, then a newly
		/// created material. Whichever is found is then cached under the name.
		/// </summary>
		public Material GetMaterialReinforcement(OpenModel openStructModel, MaterialItem rebarMaterialItem)
		{
			if (!materialCache.TryGetValue(rebarMaterialItem.MaterialName, out var matReinforcement))
			{
				matReinforcement = openStructModel.MatReinforcement
					.Find(m => m.Name == rebarMaterialItem.MaterialName);
				if (matReinforcement == null)
				{
					matReinforcement = CreateReinforcementMaterial(openStructModel, rebarMaterialItem);
				}

				materialCache.Add(rebarMaterialItem.MaterialName, matReinforcement);
			}

			return matReinforcement;
		}

		/// <summary>
		/// Same cache-then-model-then-create order as the MaterialItem overload, keyed directly by
		/// the given name.
		/// </summary>
		public Material GetMaterialReinforcement(OpenModel openStructModel, string materialName)
		{
			if (!materialCache.TryGetValue(materialName, out var matReinforcement))
			{
				matReinforcement = openStructModel.MatReinforcement
					.Find(m => m.Name == materialName);
				if (matReinforcement == null)
				{
					matReinforcement = CreateReinforcementMaterial(openStructModel, materialName);
				}

				materialCache.Add(materialName, matReinforcement);
			}

			return matReinforcement;
		}

		/// <summary>
		/// Wraps the grade name in a Tekla material and delegates to the overload that takes a
		/// Tekla material.
		/// </summary>
		private Material CreateReinforcementMaterial(OpenModel openStructModel, MaterialItem rebarMaterialItem)
		{
			var gradeName = rebarMaterialItem.MaterialName;
			var teklaMaterial = new TeklaMaterial { MaterialString = gradeName };

			return CreateReinforcementMaterial(openStructModel, teklaMaterial);
		}

		private Material CreateReinforcementMaterial(OpenModel openStructModel, string materialName)
		{
			var teklaMaterial = new TeklaMaterial { MaterialString = materialName };

			return CreateReinforcementMaterial(openStructModel, teklaMaterial);
		}

		/// <summary>
		/// Returns null for a null enumerator. Beams and reinforcement keep their selection order
		/// in separate lists, and any other object type is ignored.
		/// </summary>
		public Tuple<List<Beam>, List<Reinforcement>> GetSelectedRebarAndBeams(ModelObjectEnumerator selectedObjects)
		{
			if (selectedObjects == null)
				return null;

			List<Beam> modelObjects = new List<Beam>();
			List<Reinforcement> modelObjectsReinforcement = new List<Reinforcement>();
			foreach (var modelObject in selectedObjects)
			{
				if (modelObject is Beam beam)
				{
					modelObjects.Add(beam);
				}
				else if (modelObject is Reinforcement reinforcement)
				{
					modelObjectsReinforcement.Add(reinforcement);
				}
			}

			return new Tuple<List<Beam>, List<Reinforcement>>(modelObjects, modelObjectsReinforcement);
		}
	}
}
