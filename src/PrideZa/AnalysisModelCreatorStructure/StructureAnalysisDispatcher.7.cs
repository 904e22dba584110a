/*
 * Builds the nonlinear analysis model for a structure and turns line loads on connected beams into
 * nodal loads. GenerateAnalysModelFrameNLA stores the structure, analysis model and loading model
 * in fields that other methods of the class share. It then gathers reinforced section data for the
 * selected members, converts everything through one ConnectionAnalysisDispatch, and adds
 * reinforcement or assembly elements member by member. UpdateLoadHollow clips a line load to the
 * beam's extent along X with GlobalBegin and GlobalEnd and integrates it into one resultant.
 * AddImpulsForce then spreads that resultant evenly over the node indices that GetFirstLine
 * returns, and AddImpulsMoment does the same for moments.
 */
namespace PrideZa.AnalysisModelCreatorStructure
{
	using AnalysisModel;

	using AnalysisModelCreator;

	using CI.DataModel.Support;
	using CI.Geometry2D;
	using CI.Geometry3D;
	using CI.GeometryServiceTypes;
	using CI.GeometryUtilities;
	using CI.Loading;
	using CI.Math.Utilities;
	using CI.ProjectData;
	using GALVENO.Results;
	using GALVENO.Services.Common;
	using CI.ServiceTypes;
	using GALVENO.StructModel;
	using GALVENO.StructModel.Libraries.CrossSection;
	using GALVENO.StructModel.Libraries.Material;
	using GALVENO.StructModel.Loading;
	using GALVENO.StructModel.Structure;
	using CI.StructuralElements;
	using CI.TypeConverters;

	using SyneLin.Connections.Model;
	using SyneLin.Connections.Structure;

	using StructuralModelTools.Reinforcement3DOperations;
	using StructuralModelTools.SectionHelpers;

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// Class dispatches strucural to service a model. Its creates a model and solve it.
	/// </summary>
	public partial class StructureAnalysisDispatcher
	{
        /// <summary>
        /// Replaces a line load on a beam by a single resultant force. The intensities at both ends
        /// (GetXi, GetXi1) are averaged and multiplied by the loaded length, which is the overlap
        /// of the load and the beam along X.
        /// </summary>
        private void UpdateLoadHollow(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IConnectedBeam beam, ILoadOnLine loadLine)
        {
            // Filled by GetFemElems with the elements whose nodes receive the resultant.
            var fems = new List<IFemElement2D>();

            this.GetFemElems(beam, fems, loadLine);

            var intrans = beam.GetGlobalTransformationToSubstructureFromUnion();

            // For a load in the ABCS direction intrans becomes the identity, so the resultant
            // components are used without transformation.
            if (loadLine.Direction == LoadDirection.ABCS)
            {
                intrans = NetGeo.Identity4x4d;
            }

            var lbeg = NetGeo.CreatePoint(loadLine.X, loadLine.Y);
            var lend = NetGeo.CreatePoint(loadLine.X, loadLine.Z);

            // The beam's extent runs from the start of the first edge segment to the end of the
            // last one.
            var lsp = beam.Edge.Segments.FirstOrDefault().StartPoint;
            var lep = beam.Edge.Segments.Last().EndPoint;

            // Load points and beam end points are all put through the beam transformation, not
            // intrans, so GlobalBegin and GlobalEnd compare them on one X axis.
            var lgbeg = beam.GetGlobalTransformationToSubstructureFromUnion().Transform(lbeg);
            var lgend = beam.GetGlobalTransformationToSubstructureFromUnion().Transform(lend);

            var projbeg = beam.GetGlobalTransformationToSubstructureFromUnion().Transform(lsp);

            var projend = beam.GetGlobalTransformationToSubstructureFromUnion().Transform(lep);

            var gbeg = this.GlobalBegin(projbeg, lgbeg, lgend);
            var gend = this.GlobalEnd(projend, lgbeg, lgend);

            var dist = Math3D.GetPoint3DPointDistance(gbeg, gend);

            var lxi = loadLine.GetXi();
            var lxi1 = loadLine.GetXi1();

            // Trapezoid rule per component: with Xi.Z = 2, Xi1.Z = 4 and dist = 3, cZ = (2 + 4) *
            // 3 * 0.5 = 9.
            var cX = ((lxi.X + lxi1.X) * dist) * 0.5;
            var cY = ((lxi.Y + lxi1.Y) * dist) * 0.5;
            var cZ = ((lxi.Z + lxi1.Z) * dist) * 0.5;
            Vector3D vDir = new Vector3D();
            vDir.Set(cX, cY, cZ);
            // The resultant is passed through intrans, which leaves it unchanged for ABCS loads.
            var transv = intrans.Transform(vDir);

            // The resultant is applied as nodal forces.
            this.AddImpulsForce(fems, transv.X, transv.Y, transv.Z, analysisLoadCase);
        }

        /// <summary>
        /// Returns whichever has the lower X: the beam end point or the right-hand load point. This
        /// keeps the loaded length within both the beam and the load. The load points are first
        /// ordered by X, so their argument order does not matter. Example: for a load from X 1 to
        /// 5, a beam end at X 4 is returned as is, while a beam end at X 6 gives the load point at
        /// X 5. On equal X the load point is returned.
        /// </summary>
        private IPoint3D GlobalEnd(IPoint3D lep, IPoint3D lbeg, IPoint3D lend)
        {
            if (lbeg.X > lend.X)
            {
                var swap = lbeg;
                lbeg = lend;
                lend = swap;
            }

            if (lep.X < lend.X)
            {
                return lep;
            }
            else
            {
                return lend;
            }
        }

        /// <summary>
        /// Mirror of GlobalEnd: returns whichever has the higher X, the beam start point or the
        /// left-hand load point. Example: for a load from X 1 to 5, a beam start at X 0 gives the
        /// load point at X 1, while a start at X 2 is returned as is. On equal X the beam start is
        /// returned.
        /// </summary>
        private IPoint3D GlobalBegin(IPoint3D lsp, IPoint3D lbeg, IPoint3D lend)
        {
            if (lbeg.X > lend.X)
            {
                var swap = lbeg;
                lbeg = lend;
                lend = swap;
            }

            if (lsp.X < lbeg.X)
            {
                return lbeg;
            }
            else
            {
                return lsp;
            }
        }

        /// <summary>
        /// Spreads a force evenly over the indices from GetFirstLine and adds one ForceInNode per
        /// index to the load case. Returns false when there are no indices or when all three
        /// components are within 1e-3 of zero, so near-zero loads are not written. Returns true
        /// once forces were added.
        /// </summary>
        private bool AddImpulsForce(IList<IFemElement2D> femElems, double impulsX, double impulsY, double impulsZ, SolverLoadCase analysisLoadCase)
        {
            var linksIndexes = this.GetFirstLine(femElems);
            if (linksIndexes.Any())
            {
                // The load is dropped only when every component is near zero; one nonzero
                // component is enough to continue.
                if (JMath.DoubleEqualsTol(impulsX, 0, 1e-3))
                {
                    if (JMath.DoubleEqualsTol(impulsY, 0, 1e-3) && JMath.DoubleEqualsTol(impulsZ, 0, 1e-3))
                    {
                        return false;
                    }
                }

                // Uniform distribution.
                var iX = impulsX / linksIndexes.Count;
                // Example: impulsZ = -10 over 4 indices gives -2.5 per node, so the node forces
                // sum back to the resultant.
                var iY = impulsY / linksIndexes.Count;
                var iZ = impulsZ / linksIndexes.Count;

                foreach (var id in linksIndexes)
                {
                    var force = new ForceInNode();
                    force.FX = iX;
                    force.FY = iY;
                    force.FZ = iZ;
                    // ReportPoint ties the force to the node index, and SolverLoadCaseId ties it
                    // to the load case whose list it joins.
                    force.ReportPoint = id;
                    force.SolverLoadCaseId = analysisLoadCase.Id;
                    analysisLoadCase.ForcesInNode.Add(force);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Moment counterpart of AddImpulsForce, writing MomentInNode entries. It returns nothing,
        /// so a caller cannot tell whether any moments were added.
        /// </summary>
        private void AddImpulsMoment(IList<IFemElement2D> femElems, double impulsX, double impulsY, double impulsZ, SolverLoadCase analysisLoadCase)
        {
            var linksIndexes = this.GetFirstLine(femElems);
            if (linksIndexes.Any())
            {
                // Same rule as for forces: it returns early only when all three moment components
                // are within 1e-3 of zero.
                if (JMath.DoubleEqualsTol(impulsX, 0, 1e-3))
                {
                    if (JMath.DoubleEqualsTol(impulsY, 0, 1e-3))
                    {
                        if (JMath.DoubleEqualsTol(impulsZ, 0, 1e-3))
                        {
                            return;
                        }
                    }
                }

                // Uniform distribution.
                var iMx = impulsX / linksIndexes.Count;
                var iMy = impulsY / linksIndexes.Count;
                var iMz = impulsZ / linksIndexes.Count;

                foreach (var id in linksIndexes)
                {
                    var force = new MomentInNode();
                    force.MX = iMx;
                    force.MY = iMy;
                    force.MZ = iMz;
                    force.ReportPoint = id;
                    force.SolverLoadCaseId = analysisLoadCase.Id;
                    analysisLoadCase.MomentsInNode.Add(force);
                }
            }
        }

        /// <summary>
		/// This method generates the analysis model of the structure.
		/// </summary>
		/// <param name="structure"> Structure model.</param>
		/// <param name="analysisModel"> Analysis model.</param>
		/// <param name="nla"> Is nonlinear analysis calculated.</param>
		/// <param name="setupNLA">Setup of nonlinear analysis.</param>
		/// <param name="addbeam"> List of index of mambers to which connection will add analysis model.</param>
		/// <param name="calculateWithTensionStiffening">Calculate with tension stiffening.</param>
		/// <param name="mapTensionStiffeningParameter">Map of tension stiffening parameters.</param>
		public void GenerateAnalysModelFrameNLA(
            IGeometricalModel structure,
            IAnalysisModel analysisModel,
            ILoadingModel loadModel,
            bool nla,
            IAnalysisModelSetupNLA setupNLA,
            IAnalysisModelSetupTA setupTA,
            IThermalResults thermalResults,
            IList<int> addbeam,
            bool withoutDescendingBranch,
            double strutAngle,
            IAppSettings sharedSettings,
            ref IDictionary<int, Tuple<TensionStiffeningInputParametrContainer, TensionStiffeningInputParametrContainer>> mapTensionStiffeningParameter,
            bool calculateWithTensionStiffening)
        {
            // Kept in fields so that other methods of this class work on the current structure,
            // analysis model and loading.
            this.structure = structure;
            this.analysisModel = analysisModel;
            this.loadModel = loadModel;

            // Tolerance used when locating members and elements along a design member.
            const double tol = 1e-10;

            // Create a new Cross-sections manager
            var crosssections = this.GetCrossSectionList(structure, setupNLA.ConsiderFlangeHeightChange);

            // Create a new materials manager
            var materials = this.GetMaterialManager(structure);

            var tupleBeamList = this.GetMember1DList(structure, addbeam);

            ConnectionAnalysisDispatch generator = new ConnectionAnalysisDispatch();

            IAnalysisModelSetup setup = GetSetup(setupNLA, setupTA);
            IDictionary<IMember1D, MemberReinforcedSections> memberReinforcedSectionsData = new Dictionary<IMember1D, MemberReinforcedSections>();
            // First pass collects reinforced section data keyed by IMember1D, which Convert takes
            // as input.
            foreach (IMemberInSubstructureModel member in structure.Members)
            {
                // Connected members, whose type is not Unknown, take part only if addbeam lists
                // their index; with addbeam null all of them are skipped.
                if (member.Member.ConnectedMemberType != ConnectedMemberType.Unknown)
                {
                    if (addbeam == null || !addbeam.Contains(member.Member.Index))
                        continue;
                }

                // The type of the first IMember1D in the design member is used for every region of
                // the member.
                Member1DType member1dType = member.Member.DesignMember.Members.OfType<IMember1D>().ToList()[0].Member1DType;
                if (member.Member != null)
                {
                    DesignMemberWrapper designMemberWrapper = ConvertDesignMemberToReinforcementDesignMemberWrapper(member.Member.DesignMember);
                    IList<ReinforcedSectionRegionGroup> reinforcedSectionRegionGroups = ReinforcementUtilities.GetReinforcedSectionRegionsFlattened(member.Member.DesignMember, member.Member.StructuralMember, ReinforcementSourceType.Custom, ReinforcementType.Longitudinal, 5.0);
                    IList<ReinforcedSectionRegion> reinforcedSections = ReinforcementUtilities.GetReinforcedSectionRegions(member.Member.StructuralMember, reinforcedSectionRegionGroups, designMemberWrapper, member1dType);
                    double length = designMemberWrapper.LengthFinal;
                    foreach (ReinforcedSectionRegion reinforcedSectionRegion in reinforcedSections)
                    {
                        double error;
                        double turn;
                        // The member1d is looked up at the middle of the region, so a region is
                        // assigned to the member covering its centre. Example: StartFromRef 2 and
                        // EndFromRef 6 look up position 4.
                        IMember1D member1d = designMemberWrapper.GetMember1D((reinforcedSectionRegion.EndFromRef + reinforcedSectionRegion.StartFromRef) / 2, reinforcedSectionRegion.Tolerance, true, out error, out turn, tol);
                        // The element and its local start position come from the region start; the
                        // next call is used only for the end position, and turn is overwritten
                        // each time.
                        IElement1D element = designMemberWrapper.GetElement1D(member1d, reinforcedSectionRegion.StartFromRef, reinforcedSectionRegion.Tolerance, false, out double startPosition, out turn, tol);
                        designMemberWrapper.GetElement1D(member1d, reinforcedSectionRegion.EndFromRef, reinforcedSectionRegion.Tolerance, true, out double endPosition, out turn, tol);
                        // There is one MemberReinforcedSections per IMember1D: it is created on
                        // first encounter, and later regions of the same member append their
                        // elements to it.
                        if (!memberReinforcedSectionsData.TryGetValue(member1d, out MemberReinforcedSections reinforcedSectionsData))
                        {
                            reinforcedSectionsData = CreateHollowSectionDimensions(member1d);
                            memberReinforcedSectionsData.Add(member1d, reinforcedSectionsData);
                        }

                        ElementReinforcedSection elementReinforcedSection = GetElementReinforcedSection(element, startPosition, endPosition, reinforcedSectionRegion.Longitudinals);
                        reinforcedSectionsData.Elements.Add(elementReinforcedSection);
                    }
                }
            }

            // Convert receives the section data gathered above; the element list is read only
            // after this call.
            generator.Convert(analysisModel, setup, crosssections, materials, tupleBeamList, thermalResults, withoutDescendingBranch, memberReinforcedSectionsData, sharedSettings);

            IElementsList fems = generator.GetList(analysisModel);

            var modelTolerance = GetStructureTolerance(structure);
            // The second pass uses the same selection rule as the first. Because && binds tighter
            // than ||, a member qualifies when it is Unknown or listed in addbeam; all other
            // members get an assembly model built against fems.
            foreach (IMemberInSubstructureModel item in structure.Members)
            {
                var fcks = item.GetMemberConnectingPoints(structure.Substructure);
                if (item.Member.ConnectedMemberType == ConnectedMemberType.Unknown || addbeam != null && addbeam.Contains(item.Member.Index))
                {
                    IList<ReinforcedSectionRegionGroup> reinforcedSectionRegionGroups = null;
                    if (item.Member != null)
                    {
                        reinforcedSectionRegionGroups = ReinforcementUtilities.GetReinforcedSectionRegionsFlattened(item.Member.DesignMember, item.Member.StructuralMember, ReinforcementSourceType.Custom, ReinforcementType.Longitudinal, 5.0);
                    }

                    // Reinforcement elements are generated only when region groups were obtained
                    // for the member.
                    if (reinforcedSectionRegionGroups != null)
                        this.ReinforcementLongGeneration(item.Member.StructuralMember, analysisModel, generator, ConvertDesignMemberToReinforcementDesignMemberWrapper(item.Member.DesignMember), null, reinforcedSectionRegionGroups, setupNLA, fcks, nla, strutAngle, sharedSettings, withoutDescendingBranch, ref mapTensionStiffeningParameter, calculateWithTensionStiffening, modelTolerance);
                }
                else
                {
                    this.GenerateAssemblyModelFromMemberInSubstructure(generator, item.Member, fcks, fems, modelTolerance);
                }
            }

            // Called only after the loop that still reads fems.
            generator.DeleteList(analysisModel);

            generator.SetOutputModelLevel(analysisModel, setupNLA, 1, true);
        }

    }

}
