/*
 * Turns the supports that a construction stage adds or changes into settlement loads on one static
 * load case of that stage. AddSettlementForAddedSupports requests and loads results through
 * `reader` with `deformationsResultsSettings`, then picks the load case with
 * GetFirstPermanentLoadCaseByRule. For each support it gets the stage attribute with
 * GetSupportStageAttribute and finds the member and relative position with
 * TryFindMemberAndPosition. The created settlements are stored per load case in
 * `generatedSettlements`. AddLineLoad is a separate helper that turns one pair of six-component
 * line values into force and moment line loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel;
using CI.DataModel;
using CI.BasicTypes;
using K2TypeLib;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using System.Windows.Media;
using CI.SingleCheck;
using CI.SingleCheck.Model;
using CI.CheckResultStorage;
using GALVENO.Concrete;
using GALVENO.Concrete.ConcreteResultsSIA;
using GALVENO.Concrete.ConcreteResultsEC2;
using GALVENO.Results;
using GALVENO.Services.Common;
using SyneLin.ConcreteBuilder;
using AnalysisModel;
using GALVENO.Concrete.ReinforcedSection;
using CI.Geometry2D;
using CI.Matrix;
using GALVENO.StructModel.Loading.CaseRelations;
using GALVENO.Services.Types.Concrete;
using SyneLin.StructModel;
using SyneLin.StructModel.Libraries.ConstructionStage;
using PrideZa.Diagnostics;
using ResultsProvider;

namespace SyneLin.Services.Concrete.ServiceOne
{
    public abstract partial class CssTda
    {
        /// <summary>
        /// Builds up to two line loads, forces from components 0–2 and moments from components 3–5
        /// of the begin and end values, each added only when some component exceeds the 1e-3 zero
        /// tolerance. relPos0 and relPos1 are passed by ref but only read here.
        /// </summary>
        private static void AddLineLoad(ILoadingItemFactory lif, ILoadCase permLc,
            ResultsProviderReactionIntenzity.NodeLineReactVal beg,
            ResultsProviderReactionIntenzity.NodeLineReactVal end,
            IMember1D member, 
            ref double relPos0, ref double relPos1,
            ref List<ILoadOnLine> loadOnLine
            )
        {
            // priradenie zatazoviaca
            if (!Utility.IsZero(beg.val[0], 1e-3f) ||
                 !Utility.IsZero(beg.val[1], 1e-3f) ||
                 !Utility.IsZero(beg.val[2], 1e-3f) ||
                 !Utility.IsZero(end.val[0], 1e-3f) ||
                 !Utility.IsZero(end.val[1], 1e-3f) ||
                 !Utility.IsZero(end.val[2], 1e-3f))
            {

                // Reached only if some force component is non-zero within 1e-3; for example
                // beg.val = {0, 0, 0.0005} and end.val = {0, 0, 0} create no force load.
                var arr = lif.CreateLoadOnLine();

                // The load is the reaction with reversed sign: Load takes the begin values and
                // Load1 the end values.
                arr.Load = new LoadImpulse(-beg.val[0], -beg.val[1], -beg.val[2]);
                arr.Load1 = new LoadImpulse(-end.val[0], -end.val[1], -end.val[2]);

                arr.TargetObject = member.Position;
                arr.RelPos0 = relPos0;
                arr.RelPos1 = relPos1;
                arr.Type = LoadType.Force;
                // LD_Z is set even though the impulse carries all three components.
                arr.Direction = LoadDirection.LD_Z;
                // add to LC
                permLc.GetLoads().Add(arr);
                // The same object goes into the load case and into the caller's list, so the
                // caller can find the loads this call created.
                loadOnLine.Add(arr);
            }

            // priradenie zatazoviaca
            if (!Utility.IsZero(beg.val[3], 1e-3f) ||
                 !Utility.IsZero(beg.val[4], 1e-3f) ||
                 !Utility.IsZero(beg.val[5], 1e-3f) ||
                 !Utility.IsZero(end.val[3], 1e-3f) ||
                 !Utility.IsZero(end.val[4], 1e-3f) ||
                 !Utility.IsZero(end.val[5], 1e-3f))
            {

                // The moment check is independent of the force check, so one call can create zero,
                // one or two loads.
                var arr = lif.CreateLoadOnLine();

                arr.Load = new LoadImpulse(-beg.val[3], -beg.val[4], -beg.val[5]);
                arr.Load1 = new LoadImpulse(-end.val[3], -end.val[4], -end.val[5]);

                arr.TargetObject = member.Position;
                arr.RelPos0 = relPos0;
                arr.RelPos1 = relPos1;
                arr.Type = LoadType.Moment;
                arr.Direction = LoadDirection.LD_Z;
                // add to LC
                permLc.GetLoads().Add(arr);
                loadOnLine.Add(arr);
            }
        }

        /// <summary>
        /// Returns null when no load case has AnType Static; otherwise the first static case is
        /// chosen by priority.
        /// </summary>
        private static ILoadCase GetFirstPermanentLoadCaseByRule(IEnumerable<ILoadCase> loadCases)
        {
            var permLoadCases = loadCases.Where(l => l.AnType == LoadCaseType.Static);
            // Priority order: a name starting with "Full", then subtype Standard, then subtype
            // Self, then the first static case. Example: static cases "A" (Self) and "B"
            // (Standard) give "B".
            var first = permLoadCases.FirstOrDefault(l => l.Name.StartsWith("Full"));
            if (first == null)
            {
                if (permLoadCases.Any())
                {
                    first = permLoadCases.FirstOrDefault(l => l.AnSubType == LoadCaseSubType.Standard);
                    if (first == null)
                    {
                        first = permLoadCases.FirstOrDefault(l => l.AnSubType == LoadCaseSubType.Self);
                        if (first == null)
                        {
                            // Guarded by Any above, so First cannot throw here.
                            first = permLoadCases.First();
                        }
                    }
                }
            }

            return first;
        }



        /// <summary>
        /// Gets support stage attribute for support and stage if there is any
        /// </summary>
        private ISupportStageAttribute GetSupportStageAttribute(Stage stage, IPointSupportNode support)
        {
            // Without a SupportAttributes collection on the stage settings the result is null.
            if (stage.ConstructionStage.Settings.SupportAttributes != null)
            {
                // Entries are matched by the Id of their key; if several match, only the first is
                // used.
                var stageSupportAttributes =
                    stage.ConstructionStage.Settings.SupportAttributes.Where(att => att.Key.Id.Equals(support.Id));
                if (stageSupportAttributes != null)
                {
                    if (stageSupportAttributes.Any())
                    {
                        var stageSupportAttribute = stageSupportAttributes.First();
                        // Gives null when the stored value is not an ISupportStageAttribute, which
                        // the caller treats as no attribute.
                        return stageSupportAttribute.Value as ISupportStageAttribute;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// stageInx must be a valid index into stages. Nothing happens when the stage has no
        /// construction stage or no changed supports.
        /// </summary>
        private void AddSettlementForAddedSupports(
            AnalysisModel.AnalysisModelK2 analysisModel,
            int stageInx,
            IList<Stage> stages,
            IAnalysisModelDescriptor analysisModelDescriptor,
            ILoadingItemFactory lif,
            IStructuralModel structModel)

        {
            Stage stage = stages[stageInx];
            var addedSupports = stage.HasConstructionStage ? stage.ConstructionStage.Settings.ChangeSupports : null;
            if ((addedSupports != null) && addedSupports.Any())
            {
                // Node movement is turned off only for this LoadResults call and turned back on
                // afterwards, so later users of the same settings see it enabled.
                reader.RegisterRequest();
                deformationsResultsSettings.ResultsSubType.Options.EnableNodeMove(false);
                bool loadedFromMonitorV5 = reader.LoadResults(deformationsResultsSettings, analysisModelDescriptor);
                deformationsResultsSettings.ResultsSubType.Options.EnableNodeMove(true);

                // Settlements go into the stage's static load case chosen by the permanent load
                // case rule. If the stage has no static load case, no settlements are added.
                ILoadCase permLc = GetFirstPermanentLoadCaseByRule(stage.Loads);
                if (permLc == null)
                {
                    return;
                }
                // Collects only this stage's settlements so they can be registered under permLc at
                // the end.
                List<ISettlement> stgSettlements = new List<ISettlement>();
                // Members default to the whole model; stage items replace them only when the stage
                // yields at least one member.
                IEnumerable<IMember1D> availableMembers = structModel.ContainerStorage.GetContainer<IMember1D>();
                // Only selected members in generalized stage are taken into account
                if (stage.ConstructionStage != null)
                {
                    var members = structModel.GetStageItems(stage.ConstructionStage).OfType<IMember1D>();
                    if (members != null && members.Any())
                    {
                        availableMembers = members;
                    }
                }

                foreach (var modelItem in addedSupports)
                {
                    // Items that are not point supports are skipped.
                    if (modelItem is IPointSupportNode support)
                    {
                        var supportAttr = GetSupportStageAttribute(stage, support);
                        if (supportAttr != null)
                        {
                            // we have to consider also settlements
                            if (supportAttr.IsActive ||
                                !Utility.IsZero(supportAttr.Settlement, 1e-9))
                            {
                                // find location where the support was placed
                                IPoint3D loc = null;

                                // extract the original location of the support
                                var supPos = support.Position;

                                // A support is processed only if it is active or has a settlement
                                // above 1e-9. Points on a line are looked up in UmbilicationNodes,
                                // others in NodePositions; if neither lookup succeeds, loc stays
                                // null and the support is skipped. loc only serves as this
                                // existence check.
                                var modelSupport = support.Position as IModelItem;

                                if (modelSupport is IPointOnLine)
                                {
                                    if (analysisModel.UmbilicationNodes.TryGetValue(modelSupport.Id,
                                            out AnalysisModel.Node umbilcPos))
                                    {
                                        loc = umbilcPos;
                                    }
                                }
                                else if (analysisModel.NodePositions.TryGetValue(modelSupport.Id, out IPoint3D pos))
                                {
                                    loc = pos;
                                }

                                // Both a known location and a host member are needed before a
                                // settlement is created.
                                if (loc != null &&
                                    TryFindMemberAndPosition(supPos, structModel, availableMembers, out var member,
                                        out var relPos))
                                {
                                    // The property name Targert is used as it stands.
                                    ISettlement sett = lif.CreateSettlement();
                                    sett.Targert = support;
                                    if (supportAttr.IsActive)
                                    {
                                        var combi = Stage.GetDesignSituationByStage(support, stageInx, stages);

                                        // relPos times the member length gives the distance along
                                        // the member; for example relPos 0.25 on a member of
                                        // length 8 gives 2.
                                        float[] nodeRI = GetLineSettlement(member, relPos * member.Position.Length, combi);

                                        // A null result skips the whole support, including its
                                        // attribute settlement, and the created settlement is
                                        // dropped.
                                        if (nodeRI == null)
                                            continue;

                                        // transform to local axes
                                        IMatrix44 mt = member.GetCooTrMatrix(relPos);

                                        // Starts from the support's coordinate system and then
                                        // replaces its direction rows with the member's directions
                                        // at relPos.
                                        var useDirections = new Matrix44(support.CoordinateSystem);

                                        useDirections.SetDirectionsInRows(mt.GetDirectionsInRows());

                                        // Components are rounded to six decimals before
                                        // transforming, for example 0.0012345678 becomes 0.001235.
                                        IPoint3D moveRI = new Point3D(
                                            ((double)nodeRI[0]).Round(6),
                                            ((double)nodeRI[1]).Round(6),
                                            ((double)nodeRI[2]).Round(6));
                                        // The move is first transformed by the member matrix mt,
                                        // then by the combined direction matrix.
                                        moveRI = mt.Transform(moveRI);
                                        moveRI = useDirections.Transform(moveRI);

                                        var supportGeneral = support as ISupportGeneral;
                                        // Only directions left free on the support get a value,
                                        // with reversed sign; restrained directions keep whatever
                                        // the factory set.
                                        if (supportGeneral.ux == SupportTypeInDirrection.Free)
                                        {
                                            sett.Value0 = -moveRI.X;
                                        }

                                        if (supportGeneral.uy == SupportTypeInDirrection.Free)
                                        {
                                            sett.Value1 = -moveRI.Y;
                                        }

                                        if (supportGeneral.uz == SupportTypeInDirrection.Free)
                                        {
                                            sett.Value2 = -moveRI.Z;
                                        }
                                    }

                                    // The attribute settlement is always added to Value2, whether
                                    // or not the support is active. Example: uz free, moveRI.Z =
                                    // 0.002 and Settlement 0.005 give Value2 = -0.002 + 0.005 =
                                    // 0.003.
                                    sett.Value2 += supportAttr.Settlement;

                                    // Each settlement goes both into the load case and into the
                                    // stage list registered below.
                                    permLc.Settlements.Add(sett);
                                    stgSettlements.Add(sett);
                                } 
                            }
                        }
                    }
                }

                // The dictionary is created on first use; Dictionary.Add throws if permLc is
                // already a key.
                if (stgSettlements.Count > 0)
                {
                    if (generatedSettlements == null)
                    {
                        generatedSettlements = new Dictionary<ILoadCase, List<ISettlement>>();
                    }
                    generatedSettlements.Add(permLc, stgSettlements);
                }
            }

        }

        /// <summary>
        /// Finds the nodal reactions on right or left side of the member.
        /// Nodal Reactions (Line Reactions) are not precise. It can't find the member, if the RigidBody or RigidLink is not our member.
        /// </summary>
        /// <param name="availableMembers">members in which the searching is done</param>
        private bool TryFindMemberAndPosition(IPoint3D node, IStructuralModel structModel, IEnumerable<IMember1D> availableMembers, out IMember1D member, out double dx)
        {
            // The outputs are reset so that a false return always leaves member null and dx 0.
            member = null;
            dx = 0.0;

            var members = availableMembers;

            // A point on a line gives its Part directly as the relative position and is matched to
            // a member by MemberId.
            var pol = node as IPointOnLine;
            if (pol != null)
            {
                dx = pol.Part;
                member = members.FirstOrDefault(m => m.Id.Equals(pol.MemberId));
            }

            // The fallback runs only when the model has a rigid link container; without one, the
            // method returns false even for a node that lies on a member.
            if (member == null)
            {
                if (structModel.ContainerStorage.TryGetContainer<IRigidLink>(out var rigLinks))
                {
                    var nodeId = (node as IModelItem).Id;
                    // The first rigid link whose NodeId equals the node's Id is used, and its
                    // first reference is taken as the point on the member.
                    var aux = rigLinks.FirstOrDefault(r => r.NodeId == nodeId);
                    if (aux != null)
                    {
                        var refPoint = aux.References[0];
                        var pol2 = refPoint as IPointOnLine;
                        if (pol2 != null)
                        {
                            dx = pol2.Part;
                            member = members.FirstOrDefault(m => m.Id.Equals(pol2.MemberId));
                        }
                        else
                        {
                            // A reference that is not a point on a line is searched geometrically
                            // with tolerance 1e-4, and the first member containing it wins.
                            var partToFe = 0.0;
                            foreach (IMember1D m in members)
                            {
                                if (Utility.IsPointInMember(m.Position, refPoint, out partToFe, 1e-4))
                                {
                                    member = m;
                                    dx = partToFe;
                                    break;
                                }    
                            }
                        }
                    }
                    else
                    {
                        // With no rigid link at the node, the node itself is searched
                        // geometrically over the members.
                        var partToNode = 0.0;
                        foreach (IMember1D m in members)
                        {
                            if (Utility.IsPointInMember(m.Position, node, out partToNode, 1e-4))
                            {
                                member = m;
                                dx = partToNode;
                                break;
                            }
                        }
                    }
                }
            }

            // Success means only that a member was found; dx is the relative position from Part or
            // IsPointInMember.
            return member != null;
        }
    }
}
