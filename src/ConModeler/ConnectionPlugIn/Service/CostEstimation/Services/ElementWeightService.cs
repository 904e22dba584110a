/*
 * Computes steel weights from element geometry with one density of 7850 kg/m3, so lengths are
 * taken as metres and results come out in kilograms. Every result is a volume times that density.
 * The volume is built from outline area for plates, from shank, head, nut and washer pieces for
 * connectors, and from a type-dependent cross-section times weld length for welds.
 */
using System;
using CI.Geometry2D.Characteristics;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    public class ElementWeightService : IElementWeightService
    {
        private const double steelDensity = 7850; //[kg/m3]

        public ElementWeightService()
        {
        }

        public bool CalculateSteelPlateWeight(IPlate plate, out double weight)
        {
            // Preset so that every false return leaves a weight of 0 for the caller's zero check.
            weight = 0;

            // The outline is flattened into the plate's local coordinate system, so the 2D region
            // area is the plate face area.
            IPolyLine2D poly2D = GeomOperation.ConvertTo2D(plate.LCS, plate.Geometry.Outline);
            if (poly2D == null)
                return false;

            try
            {
                Region2D areaRegion = new Region2D(poly2D);
                var prop = new Region2DCharacteristics();
                Characteristics res = prop.GetCharacteristics(areaRegion);
                double plateArea = res.Area;
                // Example: a 0.2 by 0.3 plate 0.01 thick gives 0.06 × 0.01 × 7850 = 4.71 kg.
                weight = plateArea * plate.Thickness * steelDensity;
            }
            catch (Exception)
            {
                // Any failure while building the region or its characteristics is reported as
                // false, with the weight still 0.
                return false;
            }
             
            return true;
        }

        /// <summary>
        /// Length sums the present washers, the grip, the nut thickness and a fifth of the
        /// diameter, then rounds up to hundredths. Example: grip 0.02, nut 0.01 and diameter 0.02
        /// with no washers give 0.034, rounded to 0.04. Two thirds of that length use the gross
        /// area and one third the tensile area.
        /// </summary>
        public double CalculateConnectorWeight(IConnector connector, double gripLength)
        {
            // Calculate connector length rounded up to 2 decimal places
            double length = Math.Ceiling(((connector.Properties.WasherAtHeat ? connector.Properties.WasherThickness : 0) + (connector.Properties.WasherAtNut ? connector.Properties.WasherThickness : 0) + gripLength + connector.Properties.NutThickness + connector.Properties.Diameter / 5) * 100) / 100;

            // Calculate connector gross area
            double a1 = length * 2 / 3;
            double a2 = length / 3;
            double connectorGrossArea = (connector.Properties.ConnectorGrossArea * a1) + (connector.Properties.ConnectorTensileArea * a2);

            // Calculate connector head gross area
            var headArea = 3 * Math.Pow(connector.Properties.HeadDiameter, 2) / 2 / Math.Sqrt(3);
            // headArea above equals √3/2 × HeadDiameter², and the head volume is scaled by v
            // before it is summed.
            var tg = connector.Properties.HeadThickness;
            var connectorHeadGrossArea = headArea * tg;

            // Calculate connector nut gross area
            double nutTensileArea = Math.Sqrt(connector.Properties.ConnectorTensileArea / Math.PI);
            // nutTensileArea is the radius of a circle whose area equals ConnectorTensileArea, so
            // nutArea is the hexagon area minus the tensile area.
            var nutArea = 3 * Math.Pow(connector.Properties.NutDiameter, 2) / 2 / Math.Sqrt(3) - Math.Pow(nutTensileArea, 2) * Math.PI;
            var connectorNutGrossArea = nutArea * connector.Properties.NutThickness;

            // Calculate washer weight
            var washerArea = (Math.Pow(connector.Properties.WasherDiameter / 2, 2) - Math.Pow(connector.Properties.Diameter / 2, 2)) * Math.PI;
            // connectorWasherWeigth holds one washer's volume, annulus area times thickness. It is
            // added once for each washer flag below.
            var connectorWasherWeigth = washerArea * connector.Properties.WasherThickness;

            // Calculate connector steel volume
            double v = 0.83;
            // connectorGrossArea is already a volume, area times length, so every term here is a
            // volume before the multiplication by density.
            var connectorGrossVolume = (connectorHeadGrossArea * v) + connectorGrossArea + (connector.Properties.WasherAtHeat ? connectorWasherWeigth : 0) + (connector.Properties.WasherAtNut ? connectorWasherWeigth : 0) + connectorNutGrossArea;

            return connectorGrossVolume * steelDensity;
        }

        public double CalculateFilletWeldWeight(IWeld weld)
        {
            // The cross-section is Size squared. With Size 0.005 and length 0.2, the weight is
            // 0.000025 × 0.2 × 7850 ≈ 0.039 kg.
            var throatThicknessArea = Math.Pow(weld.Size, 2);
            double weldLength = GeomOperation.GetLength(weld.Geometry.Line1);
            // Below 0.0001 the weld line is treated as having no length and the related plate
            // edge's length is used instead. With no such edge, the short length is kept.
            if (weldLength < 0.0001)
            {
                if (weld.Geometry.RelatedPltEdge != null)
                {
                    weldLength = GeomOperation.GetLength(weld.Geometry.RelatedPltEdge);
                }
            }

            double weldWeight = throatThicknessArea * weldLength * steelDensity;
            // Type D is weighed as two equal cross-sections along the same length.
            if (weld.WeldType == SyneLin.Connections.Data.WeldTypeCode.D)
            {
                weldWeight *= 2;
            }
            return weldWeight;
        }

        public double CalculateBevelWeldWeight(IWeld weld, double plateTh)
        {
            // The cross-section is 0.6 times the thickness squared. A thickness of 0.02 and a
            // length of 0.1 give 0.00024 × 0.1 × 7850 ≈ 0.19 kg.
            var throatThicknessArea = 0.6 * Math.Pow(plateTh, 2);

            // Same length fallback as the fillet weight.
            double weldLength = GeomOperation.GetLength(weld.Geometry.Line1);
            if (weldLength < 0.0001)
            {
                if (weld.Geometry.RelatedPltEdge != null)
                {
                    weldLength = GeomOperation.GetLength(weld.Geometry.RelatedPltEdge);
                }
            }

            return throatThicknessArea * weldLength * steelDensity;
        }

        public double CalculateDoubleBevelWeldWeight(IWeld weld, double plateTh)
        {
            // The factor is 0.35 instead of 0.6, so the same plate and length as the single-bevel
            // example weigh about 0.11 kg.
            var throatThicknessArea = 0.35 * Math.Pow(plateTh, 2);

            double weldLength = GeomOperation.GetLength(weld.Geometry.Line1);
            if (weldLength < 0.0001)
            {
                if (weld.Geometry.RelatedPltEdge != null)
                {
                    weldLength = GeomOperation.GetLength(weld.Geometry.RelatedPltEdge);
                }
            }

            return throatThicknessArea * weldLength * steelDensity;
        }
    }
}
