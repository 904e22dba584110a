/*
 * Places a cross-section results image at each stored results section along the members of a
 * linear reinforced-concrete model, turned and positioned to match the member's cross-section
 * there. ExecuteTask first hands any items left in the shared cache to InteractiveAreaConnections
 * and empties it. It then picks NLA or STT check results and walks members, 1D members, elements,
 * element results and section results, adding each new image to both the scene and the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AnalysisModel;

using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;

using PrideZa.Diagnostics;
using PrideZa.SMember.GUI.UI;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Res;
using PrideZa.Structure.Results;

using SyneLin.ConnectionPresenter.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Model;
using SyneLin.Presentation.Scene3D;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Model;
using SyneLin.WsLibCssService.Model.Data.RcsIS;

namespace PrideZa.SMember
{
    /// <summary>
    /// Builder from source stream to target data model
    /// </summary>
    internal class ContextSettings :
		ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        #region Public Methods

        /// <summary>
        /// Adds images of the cross-section results along the member elements to the scene.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="setup"></param>
        /// <param name="target">Scene container</param>
        /// <param name="cache">Object cache for stream structure</param>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Items still in the shared cache are linked to the target before it is cleared, so
            // this run's images start from an empty list and are left in it for a later call that
            // receives the same list.
            if (cache.Any())
            {
                InteractiveAreaConnections.Add(target, cache);
                cache.Clear();
            }

            // Only linear models with RC material get images; anything else returns after the
            // flush.
            if (source.ModelType != StructureModelType.Linear)
                return;
            if (source.MaterialType != MaterialType.RC)
                return;

            //model results
            Results results = source.Results;
            // NLA results are the default and are replaced by STT results only when the drawing
            // setup's solver type is Stt; either may be null if Results or CheckResults is
            // missing.
            var modelResults = results?.CheckResults?.NlaResults;
            {
                SetupAnalysisType analysisType = source.ResultsDrawingSetup.AnalysisType;
                if (analysisType.SolverType == SolverAnalysisType.Stt)
                {
                    results = source.Results;
                    modelResults = results?.CheckResults?.SttResults;
                }
            }

            if (modelResults == null)
                return;

            ISteelStructureModel storage_model = source.Model as ISteelStructureModel;

            ConcreteResults concreteResults;
            // Concrete results are looked up under the source's local name; if none are stored
            // there, no images are added.
            if (modelResults.ConcreteResultsWrapper.TryGetConcreteResults(source.GetLocalName(), out concreteResults))
            {
                foreach (var smember in storage_model.Geometry.MembersInSubstructure)
                {
                    foreach (IMember1D member in smember.MemberDef.Members)
                    {
                        foreach (var element in member.Elements)
                        {
                            IList<Element1DResult> elementResults;
                            if (concreteResults.ElementResults.TryGetValue(element.Id, out elementResults))
                            {
                                foreach (var elementResult in elementResults)
                                {
                                    foreach (var cssResult in elementResult.CssResults)
                                    {
                                        IPoint3D p3D = new Point3D();

                                        // The section's distance from the segment start is X1 plus
                                        // CssIndex times the result span, divided by the segment
                                        // length to give a relative position; e.g. X1 = 0, X2 = 2,
                                        // CssIndex = 0.5 and Length = 4 give (2 × 0.5 + 0) / 4 =
                                        // 0.25.
                                        bool ok = element.Segment.GetPointOnSegment(((elementResult.X2 - elementResult.X1) * cssResult.CssIndex + elementResult.X1) / element.Segment.Length, ref p3D);

                                        double rot = 0;

                                        // rot receives the member-frame rotation at that point,
                                        // found with a tolerance of 0.0001, and drives both the
                                        // origin transform and the rotated cross-section below.
                                        bool isFounded = member.ToMemberFrame().GetTransform(p3D, out rot, 0.0001);

                                        IMatrix44 transform = member.OriginalCrossSectionOrigin(rot);

                                        var sec = member.OriginalCrossSection(rot, true);

                                        var bounds = sec.GetBounds();

                                        // The image is sized to the section bounds and centred on
                                        // their midpoint, e.g. X = -0.1 and Width = 0.2 give
                                        // centre x = -0.1 + 0.1 = 0.
                                        var sectionImage = MemberSectionVM.GetCssResultsImage(bounds.Width, bounds.Height, bounds.X + bounds.Width * 0.5, bounds.Y + bounds.Height * 0.5, true);

                                        var ProcessedImage = new MemberSectionVM(sectionImage, transform, cssResult.Name, true);

                                        target.ModelItems.Add(ProcessedImage);
                                        cache.Add(ProcessedImage);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion Public Methods
    }
} 
