/*
 * Finds the thickness a weld is priced and weighed by. For an edge weld, it is the thickness of
 * the connected plate whose outline contains the weld's related edge. Otherwise, or when no plate
 * matches, it is the thinnest connected part, and Min throws when there are none.
 */
using SyneLin.Connections.Model;
using System;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    public static class CostEstimationUtil
    {
        public static double GetWeldConnectedPartThickness(IWeld weld)
        {
            if (weld.Placement == WeldLinePlacemet.AtEdge)
            {
                foreach (var connectedPart in weld.ConnectedParts)
                {
                    if (connectedPart is IPlate plate && plate.Geometry.Outline.Segments.Contains(weld.Geometry.RelatedPltEdge))
                    {
                        return plate.Thickness;
                    }
                }
            }
            return weld.ConnectedParts.Select(c => c.Thickness).Min();
        }
    }
}
