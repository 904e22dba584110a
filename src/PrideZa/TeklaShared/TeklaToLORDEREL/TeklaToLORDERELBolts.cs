/*
 * Converts Tekla bolt groups and beam profiles into OpenModel objects. AddBolts turns each bolt
 * group of a connection descriptor into a BoltGrid and appends it to the last connection already
 * in the model, so a connection must be added before it is called. TeklaToLORDEREL_CSS resolves a
 * beam's cross-section through an instance cache keyed by profile plus material, then by name
 * among the model's cross-sections, and only then builds a new one. NormalizeBoltGrade reduces a
 * grade string to a recognised suffix.
 */
namespace PrideZa.TeklaShared.TeklaToLORDEREL;

using System.Collections;
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools.Extensions;
using Tekla.Structures.Geometry3d;
using TeklaStructuresModel = Tekla.Structures.Model;

public partial class TeklaToLORDEREL
{
	/// <summary>
	/// Gets or sets relationWeldBentPlates.
	/// </summary>
	public static List<RelationWeldBentPlate> relationWeldBentPlates { get => WeldedBentPlateRelations; set => WeldedBentPlateRelations = value; }

	/// <summary>
	/// Writes bolts.
	/// </summary>
	/// <param name="openModel">openModel.</param>
	/// <param name="conDescriptor">conDescriptor.</param>
	public void AddBolts(OpenModel openModel, ConnectionDescriptor conDescriptor)
	{
		// Grid ids start at 1 on every call, so they are unique only within one connection.
		int index = 1;
		foreach (TeklaStructuresModel.BoltGroup boltGroup in conDescriptor.BoltGroups.Values)
		{
			Hashtable boltAttributesValues = new Hashtable();
			boltGroup.GetStringReportProperties(BoltAttributeNames, ref boltAttributesValues);
			string boltSize = (string)boltAttributesValues[DiameterKeyName];
			string boltName = (string)boltAttributesValues[AltNameAttributeKey];

			// When the diameter property is empty, the alternative name stands in and is then
			// normalised like a grade.
			if (string.IsNullOrEmpty(boltSize))
			{
				boltSize = boltName;
			}

			boltSize = NormalizeBoltGrade(boltSize);

			Hashtable boltUDA = new Hashtable();
			boltGroup.GetDoubleReportProperties(DimensionAttributeNames, ref boltUDA);

			// Lengths are scaled by 0.001 here and for the origin and positions below.
			double anchorLength = 0.001 * (double)boltGroup.HoleSize1;
			double boltDiameter = 0.001 * (double)boltUDA[MaterialKeyName];

			// Head, nut and hole sizes are proportions of the diameter: for d = 0.02, head
			// diameter 0.034, head height and nut thickness 0.012, bore hole 0.021.
			double headDiameter = 1.7 * boltDiameter;
			double diagonalHeadDiameter = headDiameter;
			double headHeight = 0.6 * boltDiameter;
			double boreHole = boltDiameter + 0.001;
			double nutThickness = 0.6 * boltDiameter;
			BoltGrid boltGrid = new BoltGrid();

			boltGrid.Id = index++;
			boltGrid.ConnectedPartIds = new List<string>();
			boltGrid.Diameter = boltDiameter;
			boltGrid.HeadDiameter = headDiameter;
			boltGrid.DiagonalHeadDiameter = diagonalHeadDiameter;
			boltGrid.HeadHeight = headHeight;
			boltGrid.BoreHole = boreHole;
			boltGrid.NutThickness = nutThickness;
			boltGrid.AnchorLen = anchorLength;
			boltGrid.Material = boltSize;
			boltGrid.Standard = boltName;
			boltGrid.BoltInteraction = BoltShearType.Bearing;

			CoordinateSystem plateCoordinates = boltGroup.GetCoordinateSystem();
			var origin = TeklaExtensions.ToPoint3D(plateCoordinates.Origin);
			Vector axisX = plateCoordinates.AxisX;
			Vector axisY = plateCoordinates.AxisY;
			// The Z axis is the cross product of X and Y, so the grid's frame is right-handed.
			Vector axisZ = Vector.Cross(plateCoordinates.AxisX, plateCoordinates.AxisY);

			boltGrid.Origin = new Point3D { X = origin.X * 0.001, Y = origin.Y * 0.001, Z = origin.Z * 0.001 };
			boltGrid.AxisX = new Vector3D { X = axisX.X, Y = axisX.Y, Z = axisX.Z };
			boltGrid.AxisY = new Vector3D { X = axisY.X, Y = axisY.Y, Z = axisY.Z };
			boltGrid.AxisZ = new Vector3D { X = axisZ.X, Y = axisZ.Y, Z = axisZ.Z };

			foreach (object position in boltGroup.BoltPositions)
			{
				Point point = position as Point;
				// The list is created on the first position only if it is still null.
				if (boltGrid.Positions == null)
				{
					boltGrid.Positions = new List<Point3D>();
				}

				Point3D point3D = new Point3D();
				point3D.X = point.X * 0.001;
				point3D.Y = point.Y * 0.001;
				point3D.Z = point.Z * 0.001;
				boltGrid.Positions.Add(point3D);
			}

			// The first two ids are always the bolted part and the part bolted to; extra parts
			// follow in group order.
			int objectID1 = boltGroup.PartToBeBolted.Identifier.ID;
			int objectID2 = boltGroup.PartToBoltTo.Identifier.ID;
			boltGrid.ConnectedPartIds.Add(objectID1.ToString());
			boltGrid.ConnectedPartIds.Add(objectID2.ToString());

			if (boltGroup.OtherPartsToBolt != null)
			{
				foreach (object otherPart in boltGroup.OtherPartsToBolt)
				{
					// Only entries that are Tekla parts are added; other objects are skipped.
					if (otherPart is TeklaStructuresModel.Part part)
					{
						var list = boltGrid.ConnectedPartIds;
						int iD = part.Identifier.ID;
						list.Add(iD.ToString());
					}
				}
			}

			// With no connections in the model, index Count - 1 is -1 and the indexer throws.
			List<BoltGrid>? boltsOpenModel = openModel.Connections[openModel.Connections.Count - 1].BoltGrids;
			if (boltsOpenModel == null)
			{
				boltsOpenModel = new List<BoltGrid>();
				openModel.Connections[openModel.Connections.Count - 1].BoltGrids = boltsOpenModel;
			}

			boltsOpenModel.Add(boltGrid);
		}
	}

	/// <summary>
	/// Writes CrossSection.
	/// </summary>
	/// <param name="openStructModel">openStructModel.</param>
	/// <param name="beam">beam.</param>
	public CrossSection? TeklaToLORDEREL_CSS(OpenModel openStructModel, TeklaStructuresModel.Beam beam)
	{
		string profileName = beam.Profile.ProfileString;
		string materialName = beam.Material.MaterialString;

		// The key joins profile and material, so one profile with two materials gets two entries.
		if (this.crossSectionCache.ContainsKey(profileName + materialName))
		{
			this.crossSectionCache.TryGetValue(profileName + materialName, out var result);
			return result;
		}

		// An existing cross-section matches when its SourceId is null or empty and its name equals
		// the profile with double quotes removed and colons made underscores, for example A:B"C
		// becomes A_BC; material is not compared.
		if (openStructModel.CrossSection.Exists(x => string.IsNullOrEmpty(x.SourceId + string.Empty) && x.Name == profileName.Replace("\"", string.Empty).Replace(":", "_")))
		{
			var crossSection = openStructModel.CrossSection.Find(x => string.IsNullOrEmpty(x.SourceId + string.Empty) && x.Name == profileName.Replace("\"", string.Empty).Replace(":", "_"));
			this.crossSectionCache.Add(profileName + materialName, crossSection);
			return crossSection;
		}

		// Get CrossSection from source
		CrossSection crossSectionNew = this.CreateCrossSection(openStructModel, beam);

		// Only these three kinds are added to the model; any other result is still cached and
		// returned.
		switch (crossSectionNew)
		{
			case CrossSectionGeneralColdFormed ccs:
				openStructModel.CrossSection.Add(ccs);
				break;
			case CrossSectionParameter csParam:
				openStructModel.CrossSection.Add(csParam);
				break;
			case CrossSectionComponent csComponent:
				openStructModel.CrossSection.Add(csComponent);
				break;
		}

		this.crossSectionCache.Add(profileName + materialName, crossSectionNew);

		return crossSectionNew;
	}

	/// <summary>
	/// Returns only the matched suffix, so M20_Nb becomes _Nb; a string with none of these endings
	/// comes back unchanged.
	/// </summary>
	private static string NormalizeBoltGrade(string sizeString)
	{
		if (sizeString.EndsWith("_Na"))
		{
			sizeString = "_Na";
		}
		else if (sizeString.EndsWith("_Nb"))
		{
			sizeString = "_Nb";
		}
		else if (sizeString.EndsWith("_Oa"))
		{
			sizeString = "_Oa";
		}
		else if (sizeString.EndsWith("_Ob"))
		{
			sizeString = "_Ob";
		}
		else if (sizeString.EndsWith("_Pb"))
		{
			sizeString = "_Pb";
		}
		else if (sizeString.EndsWith("_Pa"))
		{
			sizeString = "_Pa";
		}
		else if (sizeString.EndsWith("_NH"))
		{
			sizeString = "_NH";
		}
		else if (sizeString.EndsWith("_BH"))
		{
			sizeString = "_BH";
		}
		else if (sizeString.EndsWith("_Aa"))
		{
			sizeString = "_Aa";
		}
		else if (sizeString.EndsWith("_Ab"))
		{
			sizeString = "_Ab";
		}
		else if (sizeString.EndsWith("_Ba"))
		{
			sizeString = "_Ba";
		}

		return sizeString;
	}
}
