using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using CI.Mathematics;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;

namespace PrideZa.ConnectionChecks.Service.PDesign;

/// <summary>
/// Bolt and bolt grid pre-design equations
/// </summary>
internal static class BoltStrategy
{
	/// <summary>
	/// Getd end, edge, spacing and wall distance
	/// </summary>
	public static (double dE, double dEv, double dSp, double dWall) GetDistances(
		double d,
		IPDSettings settings)
	{
		// End, edge and spacing distances are rounded to the bolt grid precision; the wall
		// distance is not. E.g. d = 0.02 m with multiplier 1.5 gives 0.03 m before rounding.
		double dE = Rounding.Mround2(d * settings.BoltsEndDistanceMultiplier, settings.PrecisionRoundingBoltGrid);
		double dEv = Rounding.Mround2(d * settings.BoltsEdgeDistanceMultiplier, settings.PrecisionRoundingBoltGrid);
		double dSp = Rounding.Mround2(d * settings.BoltsSpacingMultiplier, settings.PrecisionRoundingBoltGrid);
		double dWall = d * settings.BoltsWallMultiplier;

		return (dE, dEv, dSp, dWall);
	}

	public static (double Rtvb, double Rbpb) GetBoltResistance(
		IFastening fastening,
		IPDSettings settings,
		bool realThickness,
		IReadOnlyCollection<IPlate> plates)
	{
		/// Bearing resistance per bolt probably needs to be calculated for each part. Bearing resistance :{Sum(MIN(e, e', p, p',p'') x tp x fup) over all load carrying plates in the load direction x 90 % (not more than 50% of shear resistance).}
		/// The minimum value d in Table 3.3 according to the design standard of the Member Buildings should be used for the diameter of the bolt hole.
		///Where Rbb < Rb Bolt shear resistance should be taken as Rv = Rcb. Otherwise Rf = Rvb.
		///e,e' :add- end distances
		///p, p', p'' : add aditional : one or another side, edge distances
		bool shearPlaneInThread = fastening.ShearPlaneThread;

		IConnectorProperties connectorProperties = fastening.GetConnectorProperties();

		//min.bearing resistance = almost everytime Fbb,min
		double fy = connectorProperties.fy;
		double fu = connectorProperties.fu;
		double boltDiameter = connectorProperties.Diameter;
		double dHole = connectorProperties.BoreHole;
		double tensileArea = connectorProperties.ConnectorTensileArea;
		double grossArea = connectorProperties.ConnectorGrossArea;

		var dists = GetDistances(boltDiameter, settings);
		double dE = dists.dE;
		double dEv = dists.dSp;

		#region calculate bolt shear capacity
		// Shear resistance is 0.7 × fu × tensile area, independent of the plates.
		double Rtvb = 0.7 * fu * tensileArea;
		#endregion

		#region calculate bolt bearing capacity

		// With no plates, bearing resistance is 0.
		if (plates == null || plates.Count == 0)
		{
			return (Rtvb, 0);
		}

		// Scales with plates.Count − 1. A single plate gives 0, which makes the bearing result 0.
		double rvc = 0.45 * fu * (shearPlaneInThread ? tensileArea : grossArea) * (plates.Count - 1);

		var platesMaterialValues = plates
			.Select(pl => 
			{
				var mat = pl.Material as GALVENO.StructModel.Libraries.Material.IMatSteel;
				// Item3 is the thickness used. Plates not belonging to a member count as 1.0
				// unless realThickness is set.
				return (mat.fy, mat.fu, (realThickness || pl.IsPlateOfMember()) ? pl.Thickness : 1.0);
			})
			.ToArray();

		double RbpbOut = 0;
		double RbpbIn = 0;

		// The smallest usable distance: end distance minus half a diameter, or the second distance
		// minus a full diameter.
		double min_e = System.Math.Min(dE - ((boltDiameter) / 2.0), dEv - (boltDiameter));

		for (int i = 0; i < platesMaterialValues.Length; i++)
		{;
			double RbpbPartial = min_e * platesMaterialValues[i].fu * platesMaterialValues[i].Item3 * 0.9;
			// Plates alternate by position: even indexes add to the outer sum, odd indexes to the
			// inner sum, so plate order changes the result.
			if (i % 2 == 0)
			{
				RbpbOut += RbpbPartial;
			}
			else
			{
				RbpbIn += RbpbPartial;
			}
		}
		
		// The smaller of the two sums, capped by rvc. E.g. outer 120 and inner 80 with rvc 100
		// gives 80.
		double Rbpb = System.Math.Min(System.Math.Min(RbpbOut, RbpbIn), rvc);
		#endregion

		return (Rtvb, Rbpb);
	}
}
