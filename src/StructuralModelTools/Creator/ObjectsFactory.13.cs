/*
 * Fills structural-model objects from their counterparts in an OpenModel: reinforced cross
 * sections, 3D polylines, 3D arc segments and 1D elements. Each converter takes a source object
 * and a target object that already exists. If either object has the wrong type, the converter
 * returns true and changes nothing. Each referenced id is resolved through
 * ConvertMemberToSmObject, which receives the same creator, model, reference map and message list,
 * so nested objects are converted on demand. The reinforced-section converter runs its steps in a
 * fixed order: outline, bars, stirrups, Update, tendons, ducts, and finally an overlap check.
 */
#region Usings

using System;
using SyneLin.OpenModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Geometry;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Surfaces;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Implementation.Validation.NonConformityHighlighting;
using GALVENO.Services.NonConformity;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.ServiceTypes.ComponentVisitor;
using GALVENO.StructModel.Structure1D;
using GALVENO.Services.Concrete.ReinforcedSection.ReferenceElement;
using CI.ServiceTypes.LinkSupport;
using GALVENO.StructModel.Geometry.Transformations;
using CI.ServiceTypes;
using GALVENO.StructModel.Loading;
using CI.Material;
using SyneLin.OpenModel.Message;
using GALVENO.Services.Calculation;
using CI.Geometry2D.Shapes;
using CI.StructuralElements;
using PrideZa.Diagnostics;
using CI.Material.Steel;
using CI.Reinforcement;
#endregion

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// convert reinforced cross section
        /// </summary>
        private bool ConvertReinforcedCrossSection(StructuralModelCreator creator, object openObj,
                                object smObj,
                                SyneLin.OpenModel.OpenModel openModel,
                                ReferenceElementMap refMap,
                                OpenMessages messages)
        {
            // The target must be a reinforced section and the source a reinforced cross section;
            // if not, the call returns true and does nothing, so the converter can be offered
            // objects of any type.
            if (!(smObj is IReinforcedSection reinforcedCS))
                return true;

            if (!(openObj is SyneLin.OpenModel.CrossSection.ReinforcedCrossSection openRCS))
                return true;

            reinforcedCS.Id = openRCS.Id;
            reinforcedCS.Design8NormalDesignEdge1 = openRCS.Design8NormalDesignEdge1;

            // The outline is the result of resolving M_ReinforcedContourId. If that result is not
            // an ICrossSection, the `as` cast leaves Outline null.
            reinforcedCS.Outline = ConvertMemberToSmObject(creator, openRCS, (MessageNumber)15634, openRCS.M_ReinforcedContourId, openModel, refMap, messages) as ICrossSection;
            foreach (SyneLin.OpenModel.CrossSection.ReinforcedBar bar in openRCS.Bars)
            {
                // The material is resolved separately for each bar, so bars in one section can use
                // different materials; a result that is not IMaterial becomes null.
                IMaterial material = ConvertMemberToSmObject(creator, bar, (MessageNumber)19111, bar.M_MaterialId, openModel, refMap, messages) as IMaterial;

                // Each bar becomes its own layer with a count of 1. The same X and Y are passed
                // twice, so the layer's two coordinate pairs coincide at the bar position.
                var barsLayer = new ReinfCreatorBarsLayer(1,
                    bar.Diameter,
                    bar.Position.X,
                    bar.Position.Y,
                    bar.Position.X,
                    bar.Position.Y,
                    material);

                barsLayer.AddBarsBase(reinforcedCS, 0, 0.0, null, null, null, null, null, true);

                barsLayer.GetReinforcedBars(null, false);
            }
            // Stirrup ids are assigned from this counter in source order: the first stirrup gets
            // 1, the second 2, and so on. Any Id held by the source stirrup is ignored.
            var t = 1;
            foreach (SyneLin.OpenModel.CrossSection.Stirrup stirrup in openRCS.Stirrups)
            {
                IMatReinforcement material = ConvertMemberToSmObject(creator, stirrup, (MessageNumber)19111, stirrup.M_MaterialId, openModel, refMap, messages) as IMatReinforcement;
                // The polyline is created empty and then filled by the ConvertMemberToSmObject
                // overload that writes into an existing object.
                IPolyLine2D basicShape = new PolyLine2D();
                bool ret = ConvertMemberToSmObject(creator, stirrup.M_Polyline, basicShape, openModel, refMap, messages);
                // The mandrel argument is (DiameterOfMandrel + 1) / 2; for a mandrel diameter of 3
                // this gives 2.
                OneStirrup stir = ReinfCreatorStirrup.OnePerimeterStirrupFromShape(stirrup.Diameter, material, (stirrup.DiameterOfMandrel + 1) / 2, stirrup.S2, stirrup.S3, stirrup.CoverTopBottom, stirrup.CoverLeftRight, reinforcedCS as IReinforcedSectionObserver);
                InputVertexPolyLine polyline = StandardShapes2D.InputVertexPolyLine(basicShape);
                stir.InputVertexShape.Add(polyline);

                // Every vertex shape of the stirrup, including the polyline just added, is
                // registered with the reinforced section as an observer target.
                foreach (var item in stir.InputVertexShape)
                {
                    item.Add(reinforcedCS as IReinforcedSectionObserver);
                }

                stir.Id = t++;
                reinforcedCS.Stirrups.Group.AddStirrup(stir);
            }

            // Runs after all bars and stirrups are attached and before any tendons or ducts are
            // added.
            reinforcedCS.Update();

            // One creator instance, built on the structural model's libraries, is shared by every
            // tendon and duct added below.
            var materialFactory = new TendonsCssCreator(creator.StructuralModel.Libraries);

            foreach (SyneLin.OpenModel.CrossSection.TendonBar item in openRCS.TendonBars)
            {
                IMaterial openMat = ConvertMemberToSmObject(creator, item, (MessageNumber)19111, item.M_MaterialDuctId, openModel, refMap, messages) as IMaterial;
                // A tendon without a duct uses the AddTendon overload that takes no duct diameter
                // or duct type name.
                if (item.TendonDuct == null)
                {
                    materialFactory.AddTendon(item.Position.X, item.Position.Y, openMat as IMatPrestressSteel, item.Diameter, item.S, reinforcedCS, 3, 0, 0,
                        item.Adhesion);
                }
                else
                {
                    // A duct of type Tendon maps to MaterialDuct.TENDON, and any other type maps
                    // to MaterialDuct.STRAND.
                    var name = item.TendonDuct.Type == SyneLin.OpenModel.CrossSection.MaterialDuct.Tendon ? MaterialDuct.TENDON : MaterialDuct.STRAND;
                    materialFactory.AddTendon(item.Position.X, item.Position.Y, item.TendonDuct.Diameter, openMat as IMatPrestressSteel, name, item.Diameter, item.S,
                        reinforcedCS, 3, 0, 0, item.Adhesion);
                }
                // UpdateTendons runs inside the loop, once after each tendon is added, not once at
                // the end.
                materialFactory.UpdateTendons(reinforcedCS);
            }

            // Standalone ducts are added after all tendons and use the same type mapping as the
            // tendon ducts above.
            foreach (SyneLin.OpenModel.CrossSection.TendonDuct item in openRCS.TendonDucts)
            {
                var t1 = item.Type == SyneLin.OpenModel.CrossSection.MaterialDuct.Tendon ? MaterialDuct.TENDON : MaterialDuct.STRAND;
                materialFactory.AddTendonDuct(item.Position.X, item.Position.Y, item.Diameter, item.Area, t1, reinforcedCS, item.Adhesion);
            }

            bool isSuccess = true;

            // Checks each bar in each group for overlapping positions. The first overlap is
            // written to the logger and added as an error message against the source section, and
            // both loops then stop, so at most one overlap is reported.
            foreach (IReinfBarsGroupBase csGroup in reinforcedCS.Bars.BarGroups)
            {
                foreach (IReinfBarBase item in csGroup.ReinfBarBases)
                {
                    if (reinforcedCS.IsPositionsOverlap(item))
                    {
                        ideaLogger.LogError(ReferenceResource.Err_DuplicateLabel, null);

                        messages.Add(MessageHelpers.Error((SyneLin.OpenModel.Message.MessageNumber)0x2000005, openRCS,
                            ReferenceResource.Err_DuplicateLabel, string.Empty, null));
                        isSuccess = false;
                        break;
                    }
                }
                if (!isSuccess)
                    break;
            }

            return true;
        }

        private bool ConvertPolyline3D(StructuralModelCreator creator, object openObj,
                                    object smObj,
                                    SyneLin.OpenModel.OpenModel openModel,
                                    ReferenceElementMap refMap,
                                    OpenMessages messages)
        {
            // Requires a PolyLine3D target and a PolyLine3D source; any other pairing returns true
            // unchanged.
            if (!(smObj is PolyLine3D pl3D))
                return true;

            if (!(openObj is SyneLin.OpenModel.Geometry3D.PolyLine3D openPolyLine))
                return true;

            pl3D.Id = openPolyLine.Id;
            // Existing segments are removed first, so converting the same target a second time
            // rebuilds it rather than appending to it.
            pl3D.Clear();
            foreach (ReferenceElement member in openPolyLine.Segments)
            {
                ISegment3D seg3d = ConvertMemberToSmObject(creator, openPolyLine, (MessageNumber)50510, member, openModel, refMap, messages) as ISegment3D;
                // A segment reference that does not resolve to an ISegment3D is skipped, so the
                // polyline can end up with fewer segments than the source lists.
                if (seg3d != null)
                {
                    pl3D.AddSegment(seg3d);
                }
            }

            return true;
        }

        private bool ConvertArcSegment3D(StructuralModelCreator creator, object openObj,
                                    object smObj,
                                    SyneLin.OpenModel.OpenModel openModel,
                                    ReferenceElementMap refMap,
                                    OpenMessages messages)
        {
            // Both type checks are nested; if either fails, the arc keeps its current points and
            // the method still returns true.
            if (smObj is ArcSegment3D ls3D)
            {
                if (openObj is SyneLin.OpenModel.Geometry3D.ArcSegment3D arSeg)
                {
                    // Start, end and centre points are each resolved from their own id. A result
                    // that is not IPoint3D leaves the matching point null.
                    ls3D.StartPoint = ConvertMemberToSmObject(creator, arSeg, (MessageNumber)50525, arSeg.StartPointId, openModel, refMap, messages) as IPoint3D;
                    ls3D.EndPoint = ConvertMemberToSmObject(creator, arSeg, (MessageNumber)50546, arSeg.EndPointId, openModel, refMap, messages) as IPoint3D;
                    ls3D.CenterPoint = ConvertMemberToSmObject(creator, arSeg, (MessageNumber)50557, arSeg.CenterPointId, openModel, refMap, messages) as IPoint3D;
                }
            }
            return true;
        }


        private bool ConvertElement1D(StructuralModelCreator creator, object openObj,
                                    object smObj,
                                    SyneLin.OpenModel.OpenModel openModel,
                                    ReferenceElementMap refMap,
                                    OpenMessages messages)
        {
            // Requires an Element1D target and an Element1D source; any other pairing returns true
            // unchanged.
            if (!(smObj is Element1D element))
                return true;

            if (!(openObj is SyneLin.OpenModel.Model.Element1D openElement1D))
                return true;

            element.Id = openElement1D.Id;

            // The start section id may resolve to a plain cross section or to a reinforced
            // section. For a reinforced section, only its Outline is assigned to the element.
            object o = ConvertMemberToSmObject(creator, openElement1D, (MessageNumber)50574, openElement1D.CrossSectionId, openModel, refMap, messages);
            if (o is ICrossSection section)
            {
                element.CrossSectionStart = section;
            }
            else if (o is IReinforcedSection reinfSection)
            {
                element.CrossSectionStart = reinfSection.Outline;
            }

            // The end section follows the same rules as the start section.
            object o2 = ConvertMemberToSmObject(creator, openElement1D, (MessageNumber)50609, openElement1D.EndCrossSectionId, openModel, refMap, messages);
            if (o2 is ICrossSection section1)
            {
                element.CrossSectionEnd = section1;
            }
            else if (o2 is IReinforcedSection reinfSection2)
            {
                element.CrossSectionEnd = reinfSection2.Outline;
            }

            // If no end section was resolved, the element reuses its start section, giving the
            // same section at both ends. If the start section is also unresolved, both stay null.
            if (element.CrossSectionEnd == null)
            {
                element.CrossSectionEnd = element.CrossSectionStart;
            }

            // The shape must resolve to an ISegment3D; any other result leaves Shape null.
            element.Shape = ConvertMemberToSmObject(creator, openElement1D, (MessageNumber)50510, openElement1D.ShapeId, openModel, refMap, messages) as ISegment3D;
            element.Flags = openElement1D.Flags;
            element.Id = openElement1D.Id;
            element.MemberType = openElement1D.MemberType;
            element.MemberReinf = openElement1D.MemberReinf;
            element.MemberReinfCarried = openElement1D.MemberReinfCarried;
            element.MemberIfcClassification = openElement1D.MemberIfcClassification;
            element.MemberIfcType = openElement1D.MemberIfcType;
            element.WetDensityOverride = openElement1D.WetDensityOverride;
            element.ComponentPathPrC = openElement1D.ComponentPathPrC;

            return true;
        }
    }
}
