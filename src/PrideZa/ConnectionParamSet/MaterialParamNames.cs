/*
 * Holds, for one design code, the names a user may pick for cross-sections, bolt assemblies and
 * steel materials. The constructor picks the EN or AISC cross-section set from the code and loads
 * all five shape lists from the CSS storage at once. Later lookups then read only these cached
 * lists. Bolt names and EC steel names are fixed lists, while AISC steel names come from storage.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionParamSet
{
	public class MaterialParamNames
	{
		protected IList<string> cssNamesI;

		protected IList<string> cssNamesU;

		protected IList<string> cssNamesRHS;

		protected IList<string> cssNamesL;

		protected IList<string> cssNamesCHS;

		protected CodeType designCode;

		/// <summary>
		/// Field initializers run before the constructor body, so this storage is ready when the
		/// constructor passes it to the section set.
		/// </summary>
		protected IStorage storage = StorageManager.Instance.GetStorageByType(StorageType.CSS);

		public MaterialParamNames(CodeType designCode)
		{
			this.designCode = designCode;
			ICrossSectionsSet crossSectionsSet;
			// Only EC and AISC are handled; any other code throws before any list is loaded.
			switch (this.designCode)
			{
				case CodeType.EC:
					crossSectionsSet = new CrossSectionsSetEN();
					break;
				case CodeType.AISC:
					crossSectionsSet = new CrossSectionsSetAisc();
					break;
				default:
					throw new System.NotImplementedException();
			}
			cssNamesI = crossSectionsSet.CrossSectionNamesI(storage);
			cssNamesU = crossSectionsSet.CrossSectionNamesU(storage);
			cssNamesRHS = crossSectionsSet.CrossSectionNamesRHS(storage);
			cssNamesL = crossSectionsSet.CrossSectionNamesL(storage);
			cssNamesCHS = crossSectionsSet.CrossSectionNamesCHS(storage);
		}

		public IList<string> BoltAssemblyNames()
		{
			switch (designCode)
			{
				case CodeType.EC:
					// Entries are grouped by grade, then by diameter within each grade: 19 sizes
					// for each of the three grades, 57 entries in all.
					return new List<string>
					{
						"M12 5.8", "M14 5.8", "M16 5.8", "M18 5.8", "M20 5.8", "M22 5.8", "M24 5.8", "M27 5.8", "M30 5.8", "M33 5.8",
						"M36 5.8", "M39 5.8", "M42 5.8", "M45 5.8", "M48 5.8", "M52 5.8", "M56 5.8", "M60 5.8", "M64 5.8", "M12 8.8",
						"M14 8.8", "M16 8.8", "M18 8.8", "M20 8.8", "M22 8.8", "M24 8.8", "M27 8.8", "M30 8.8", "M33 8.8", "M36 8.8",
						"M39 8.8", "M42 8.8", "M45 8.8", "M48 8.8", "M52 8.8", "M56 8.8", "M60 8.8", "M64 8.8", "M12 10.9", "M14 10.9",
						"M16 10.9", "M18 10.9", "M20 10.9", "M22 10.9", "M24 10.9", "M27 10.9", "M30 10.9", "M33 10.9", "M36 10.9", "M39 10.9",
						"M42 10.9", "M45 10.9", "M48 10.9", "M52 10.9", "M56 10.9", "M60 10.9", "M64 10.9"
					};
				case CodeType.AISC:
					return new List<string>
					{
						"12 A325M", "16 A325M", "20 A325M", "22 A325M", "24 A325M", "27 A325M", "30 A325M", "36 A325M", "12 A490M", "16 A490M",
						"20 A490M", "22 A490M", "24 A490M", "27 A490M", "30 A490M", "36 A490M", "1/2 A307", "5/8 A307", "3/4 A307", "7/8 A307",
						"1 A307", "1 1/8 A307", "1 1/4 A307", "1 3/8 A307", "1 1/2 A307", "1/2 A490", "5/8 A490", "3/4 A490", "7/8 A490", "1 A490",
						"1 1/8 A490", "1 1/4 A490", "1 3/8 A490", "1 1/2 A490", "1/2 A325", "5/8 A325", "3/4 A325", "7/8 A325", "1 A325", "1 1/8 A325",
						"1 1/4 A325", "1 3/8 A325", "1 1/2 A325"
					};
				default:
					throw new System.NotImplementedException();
			}
		}

		public IList<string> SteelMaterialNames()
		{
			switch (designCode)
			{
				case CodeType.EC:
					return new List<string>
					{
						"S 235", "S 275", "S 355", "S 450"
					};
				case CodeType.AISC:
					{
						// The whole material table holding the found entry is returned, not just
						// that entry.
						IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
						{
							ContainerType = TableContainerType.MTRL
						}, "A992");
						return storage.GetTable(mprlElementHeader.DatabaseTableUniqueId).Select((IMprlElementHeader x) => x.Name).ToList();
					}
				default:
					throw new System.NotImplementedException();
			}
		}

		public IList<string> GetCssNameList(string cssName)
		{
			// Apostrophes are stripped before matching, so a name written with them still matches
			// its stored form.
			string cssName2 = cssName.Replace("'", string.Empty);
			// Lists are checked in the order L, RHS, U, I, CHS, and the first one containing the
			// name wins. The cached list itself is returned, so changes made by the caller alter
			// this object's data.
			if (cssNamesL.Contains(cssName2))
			{
				return cssNamesL;
			}

			if (cssNamesRHS.Contains(cssName2))
			{
				return cssNamesRHS;
			}

			if (cssNamesU.Contains(cssName2))
			{
				return cssNamesU;
			}

			if (cssNamesI.Contains(cssName2))
			{
				return cssNamesI;
			}

			if (cssNamesCHS.Contains(cssName2))
			{
				return cssNamesCHS;
			}

			// An unknown name yields a new empty list rather than null.
			return new List<string>();
		}

		public IList<string> GetCssNameList(CrossSectionType cssType)
		{
			// Unlike the string overload, any type outside these five yields null.
			return cssType switch
			{
				CrossSectionType.RHS => cssNamesRHS,
				CrossSectionType.U => cssNamesU,
				CrossSectionType.I => cssNamesI,
				CrossSectionType.CHS => cssNamesCHS,
				CrossSectionType.L => cssNamesL,
				_ => null,
			};
		}
	}
}
