/*
 * Converts the welds of one connection into weld records and appends them to the last connection
 * of the open model. It also holds small predicate classes, each keeping a value in a field and
 * comparing candidate parts, beams, points, materials or cross sections against it. Their methods
 * read as filters for list searches.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using PrideZa.TeklaShared.Descriptors;
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Datatype;
using Tekla.Structures;
using PrideZa.TeklaShared.Tools;
using Singletons;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Precondition: openModel.Connections must already hold at least one connection, because
		/// every weld goes to the last one. Ids start at 1 for each call.
		/// </summary>
		public void AddWelds(OpenModel openModel, ConnectionDescriptor conDescriptor)
		{
			int weldId = 1;
			foreach (BaseWeld weld in conDescriptor.Welds.Values)
			{
				WeldData weldData = new WeldData();
				// The id is taken before any skip, so a skipped weld leaves a gap in the
				// numbering, e.g. ids 1 and 3.
				weldData.Id = weldId++;
				weldData.ConnectedPartIds = new List<string>();

				bool firstOption = false;
				bool secondOption = false;
				// Both advanced options are read again for every weld; if either is set, the size
				// is divided below.
				TeklaStructuresSettings.GetAdvancedOption(ResourceStrings.Get(6860), ref firstOption);
				TeklaStructuresSettings.GetAdvancedOption(ResourceStrings.Get(6895), ref secondOption);

				Solid solid = weld.GetSolid();
				Point3D start = new Point3D();
				// Start and End are the minimum and maximum corners of the weld solid's bounding
				// box, not its path ends. Each coordinate is scaled by 0.001, e.g. 2500 becomes
				// 2.5.
				start.X = solid.MinimumPoint.X * 0.001;
				start.Y = solid.MinimumPoint.Y * 0.001;
				start.Z = solid.MinimumPoint.Z * 0.001;
				weldData.Start = start;

				Point3D end = new Point3D();
				end.X = solid.MaximumPoint.X * 0.001;
				end.Y = solid.MaximumPoint.Y * 0.001;
				end.Z = solid.MaximumPoint.Z * 0.001;
				weldData.End = end;

				int mainId = weld.MainObject.Identifier.ID;
				int secondaryId = weld.SecondaryObject.Identifier.ID;
				weldData.ConnectedPartIds.Add(mainId.ToString());
				weldData.ConnectedPartIds.Add(secondaryId.ToString());

				WeldType weldType = WeldType.Fillet;
				double size = 0d;
				// Any weld with types on both sides becomes DoubleFillet, whatever those types
				// are.
				if (weld.TypeAbove != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE && weld.TypeBelow != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
				{
					weldType = WeldType.DoubleFillet;
				}
				else
				{
					BaseWeld.WeldTypeEnum type = weld.TypeAbove != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE ? weld.TypeAbove : weld.TypeBelow;
					if (type == BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
					{
						// A weld with no type on either side is skipped and gets no record.
						continue;
					}

					// Only these five single-sided groove and butt types map to Square; every
					// other single-sided type stays Fillet.
					if (type == BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT
						|| type == BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT
						|| type == BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_BACKING
						|| type == BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT
						|| type == BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT)
					{
						weldType = WeldType.Square;
					}
					else
					{
						weldType = WeldType.Fillet;
					}
				}

				// The larger side size wins. With an option set, a size of 6 becomes 6 / √2 ≈
				// 4.243, stored as 0.004243.
				size = Math.Max((double)weld.SizeAbove, (double)weld.SizeBelow);
				if (firstOption || secondOption)
				{
					size /= Math.Sqrt(2d);
				}

				weldData.Thickness = size * 0.001;
				weldData.WeldType = weldType;

				List<WeldData> welds = openModel.Connections[openModel.Connections.Count - 1].Welds;
				if (welds == null)
				{
					// Creates the list on first use so later welds append to the same one.
					welds = openModel.Connections[openModel.Connections.Count - 1].Welds = new List<WeldData>();
				}

				welds.Add(weldData);
			}
		}

		[Serializable]
		internal sealed class ParameterPredicates
		{
			/// <summary>
			/// Static, so it is shared by all users of the class.
			/// </summary>
			public static Predicate<Parameter> Filter;

			public static readonly ParameterPredicates Instance = new ParameterPredicates();

			internal bool MatchesName(Parameter parameter)
			{
				return parameter.Name == ResourceStrings.Get(14314);
			}
		}

		private sealed class PointLookup
		{
			public Point target;

			/// <summary>
			/// Target is scaled by 0.001 before comparison. Each axis is checked on its own within
			/// 0.001, which makes a box test, not a distance test. For example, target X 1500
			/// matches point X 1.5004.
			/// </summary>
			internal bool Matches(Point3D point)
			{
				if (Math.Abs(point.X - target.X * 0.001) < 0.001)
				{
					if (Math.Abs(point.Y - target.Y * 0.001) < 0.001)
					{
						return Math.Abs(point.Z - target.Z * 0.001) < 0.001;
					}
				}

				return false;
			}
		}

		private sealed class PointProximityChecker
		{
			public Point target;

			internal bool IsNear(Point3D point)
			{
				if (Math.Abs(point.X - target.X * 0.001) < 0.001)
				{
					if (Math.Abs(point.Y - target.Y * 0.001) < 0.001)
					{
						return Math.Abs(point.Z - target.Z * 0.001) < 0.001;
					}
				}

				return false;
			}
		}

		private sealed class BeamMatcher
		{
			public Beam beam;

			internal bool MatchesBeam(ConnectionBeamItem item)
			{
				// Compares with the original part's identifier, not the part itself.
				return item.OriginalPart.Identifier == beam.Identifier;
			}
		}

		private sealed class BeamDataNameMatcher
		{
			public ConnectionBeamItem member;

			internal bool MatchesBeamName(BeamData beamData)
			{
				// Beam data is matched by name, which holds the part id as text.
				return beamData.Name == member.Part.Identifier.ToString();
			}
		}

		private sealed class BeamContext
		{
			public PolyBeam polyBeam;

			internal bool MatchesPolyBeam(ConnectionBeamItem item)
			{
				return item.OriginalPart.Identifier == polyBeam.Identifier;
			}
		}

		private sealed class BeamDataNameChecker
		{
			public ConnectionBeamItem member;

			internal bool IsSameBeamName(BeamData beamData)
			{
				return beamData.Name == member.Part.Identifier.ToString();
			}
		}

		private sealed class MaterialMatcher
		{
			public global::Tekla.Structures.Catalogs.MaterialItem catalogItem;

			internal bool MatchesMaterial(MatReinforcement material)
			{
				return material.Name == catalogItem.MaterialName;
			}
		}

		private sealed class MaterialNameContext
		{
			public string grade;

			internal bool MatchesGrade(MatReinforcement material)
			{
				return material.Name == grade;
			}
		}

		private sealed class MemberIdMatcher
		{
			public int memberId;

			internal bool MatchesMemberId(Member1D member)
			{
				return member.Id == memberId;
			}
		}

		private sealed class BeamNameMatcher
		{
			public ConnectionBeamItem member;

			internal bool MatchesStartName(BeamData beam)
			{
				string name = beam.Name;
				// The start test uses Part, while the end test uses OriginalPart. The two differ
				// only in which identifier they read.
				int id = member.Part.Identifier.ID;
				return name == id.ToString();
			}

			internal bool MatchesEndName(BeamData beam)
			{
				string name = beam.Name;
				int id = member.OriginalPart.Identifier.ID;
				return name == id.ToString();
			}
		}

		private sealed class CrossSectionMatcher
		{
			public string sectionName;

			public OpenModel model;

			public string expectedValue;

			internal bool MatchesCrossSection(CrossSection crossSection)
			{
				// The name must match first, so GetCrossSectionValue is called only for cross
				// sections with the right name.
				if (crossSection.Name == sectionName)
				{
					return GetCrossSectionValue(model, crossSection) == expectedValue;
				}

				return false;
			}

			internal bool HasSectionName(CrossSection crossSection)
			{
				return crossSection.Name == sectionName;
			}
		}

		private sealed partial class BeamMaterialHolder
		{
			public Material material;

			internal bool ValidateSteel(MatSteel steel)
			{
				// Accepts the exact material string, or the same string wrapped in the prefix and
				// suffix from resources 6210 and 6239.
				if (!(steel.Name == material.MaterialString))
				{
					return steel.Name == ResourceStrings.Get(6210) + material.MaterialString + ResourceStrings.Get(6239);
				}

				return true;
			}

			internal bool ValidateConcrete(MatConcrete concrete)
			{
				if (!(concrete.Name == material.MaterialString))
				{
					return concrete.Name == ResourceStrings.Get(6210) + material.MaterialString + ResourceStrings.Get(6239);
				}

				return true;
			}
		}
	}
}
