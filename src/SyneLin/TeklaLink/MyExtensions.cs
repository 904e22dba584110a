/*
 * Converts between SelectedItemsInTS, which holds live Tekla beams and parts, and the serializable
 * IxvolixProject, which holds only their Identifiers.
 */
namespace SyneLin.TeklaLink
{
    using PrideZa.Tekla;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Tekla.Structures;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using Tekla.Structures.Model.UI;
    using PointClass = Tekla.Structures.Geometry3d.Point;

    static class MyExtensions
    {
        internal static IxvolixProject ToIxvolixSelection(this SelectedItemsInTS src)
        {
            // The connection point is copied into a new point object rather than shared. Id is not
            // set and stays 0, and the file name is left empty.
            IxvolixProject selection = new IxvolixProject()
            {
                ConnectionPoint = new PointClass(src.ConnectionPoint)
            };
            selection.Beams = src.Beams.Select(b => b.Identifier).ToList();
            selection.Parts = src.Bolts.Select(b => b.Identifier).ToList();
            selection.DesignCode = src.DesignCode;
            selection.TeklaProjectFileName = string.Empty;
            return selection;
        }

        internal static SelectedItemsInTS GetSelection(this IxvolixProject ixvolix, Model model)
        {
            SelectedItemsInTS selection = new SelectedItemsInTS();
            selection.Index = ixvolix.Id;
            selection.ConnectionPoint = new PointClass(ixvolix.ConnectionPoint);
            List<Beam> beams = new List<Beam>();
            // Each Identifier is looked up in the given model. One that no longer resolves, or
            // resolves to something other than a Beam, is dropped, so the result can hold fewer
            // beams than were stored.
            foreach (Identifier bmId in ixvolix.Beams)
            {
                if (model.SelectModelObject(bmId) is Beam bm)
                {
                    beams.Add(bm);
                }
            }
            selection.Beams = beams;

            List<Part> parts = new List<Part>();
            foreach (Identifier prtId in ixvolix.Parts)
            {
                // Parts are resolved the same way, and any identifier that does not resolve to a
                // Part is dropped.
                if (model.SelectModelObject(prtId) is Part part)
                {
                    parts.Add(part);
                }
            }

            // Stored parts are restored into Bolts, matching how ToIxvolixSelection stores Bolts as
            // Parts.
            selection.Bolts = parts;
            selection.DesignCode = ixvolix.DesignCode;
            return selection;
        }
    }
}
