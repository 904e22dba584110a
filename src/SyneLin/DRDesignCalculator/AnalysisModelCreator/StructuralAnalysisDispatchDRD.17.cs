/*
 * Turns each point load impulse of the user model into nodal forces or moments on a solver load
 * case. Each impulse is placed by priority: a matching point link, then a matching fixing device,
 * then a node already stored for its point, and last the member parts whose segments contain that
 * point. In that last case the load is spread over analysis nodes by a member-specific mapper. The
 * mapper is cached across impulses while they stay on the same member part, released when the
 * member changes, and released once more after the loop.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator {
  
  
  /// <summary>
  /// Represents strategy for creating analysis model from the user model.
  /// </summary>
  public partial class StructuralAnalysisDispatchDRD {
      
      /// <summary>
      /// Only impulses of type PointLoadImpulse2D are handled, because of the OfType filter; other
      /// impulse kinds in the sequence are passed over without effect. The two flags are only
      /// forwarded to ResolveLinkNode.
      /// </summary>
      private void DispatchLoadImpulses(AnalysisModel.SolverLoadCase loadCase, System.Collections.Generic.IEnumerable<SyneLin.DRDesign.LoadImpulse2D> loadImpulses, bool firstLinkFlag, bool secondLinkFlag) {
          // currentMemberPart and loadMapper live outside the loop so that consecutive impulses on
          // the same member part share one mapper; for example, impulses on members A, A, B fetch
          // A's mapper once, reuse it, then release it and fetch B's.
          SyneLin.DRDesign.MemberPart2D currentMemberPart = null;
          Singletons.FreeLoadMapper loadMapper = null;
          // The enumerator is walked by hand so that the finally block below can dispose it even
          // when a member lookup or force computation throws.
          System.Collections.Generic.IEnumerator<SyneLin.DRDesign.PointLoadImpulse2D> impulseEnumerator = Singletons.InstanceHolder510.Invoke(System.Linq.Enumerable.OfType<SyneLin.DRDesign.PointLoadImpulse2D>(loadImpulses));
          try {
              for (; Singletons.InstanceHolder0594.Invoke(impulseEnumerator); ) {
                  // A new match object is made per impulse; its MatchesLink and MatchesFixingPoint
                  // predicates read the Impulse stored in it, so Impulse must be set before the
                  // searches below run.
                  StructuralAnalysisDispatchDRD.LoadImpulseMatch match = new StructuralAnalysisDispatchDRD.LoadImpulseMatch();
                  match.Impulse = Singletons.CurrentImpulseHolder.Invoke(impulseEnumerator);
                  bool nonConformityCheck = Singletons.SlotHolder134.Invoke(match.Impulse, nonConformities);
                  // Links are tried first: when an impulse matches a point link, the fixing device
                  // and node lookups are never reached for it.
                  SyneLin.DRDesign.Point2DLink link = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<SyneLin.DRDesign.Point2DLink>(Singletons.ConnectionLineEnumerable.Invoke(Singletons.SingletonHolder135.Invoke(drModel))), match.MatchesLink);
                  if ((link != null)) {
                      // The node for the link is chosen by ResolveLinkNode, with the two flags
                      // deciding its choice.
                      AnalysisModel.Node linkNode = ResolveLinkNode(link, firstLinkFlag, secondLinkFlag, out System.Windows.Vector linkOffset, out System.Collections.Generic.IList<SyneLin.DRDesign.MemberPart2D> linkMemberParts);
                      // The impulse's load is converted with the model setup into a LoadImpulse
                      // whose X, Y and Z are read below; the same conversion is repeated in every
                      // branch.
                      GALVENO.StructModel.Loading.LoadImpulse linkLoad = Singletons.InstanceHolder07410.Call(Singletons.SingletonHolder007.Invoke(match.Impulse), Singletons.InstanceHolder04310.Invoke(modelSetup));
                      // At a link only force impulses are applied; a moment impulse matched to a
                      // link adds nothing to the load case here.
                      if ((Singletons.InstanceHolder0779.Invoke(match.Impulse) == GALVENO.StructModel.Loading.LoadType.Force)) {
                          System.Windows.Vector linkVector = default;
                          // When the impulse's value from InstanceHolder1125 is not treated as
                          // zero within 1E-06, the X/Y pair is put into a Vector, transformed with
                          // that value and written back, so the force is stored in the transformed
                          // direction; a value within the tolerance keeps X and Y unchanged.
                          if ((Singletons.SingletonHolder0615.Call(Singletons.InstanceHolder1125.Invoke(match.Impulse), 1E-06) == false)) {
                              Singletons.SingletonHolder0246.Call(ref linkVector, linkLoad.X, linkLoad.Y);
                              linkVector = Singletons.SingletonHolder0328.Call(linkVector, Singletons.InstanceHolder1125.Invoke(match.Impulse));
                              linkLoad.X = Singletons.DefaultHolder402.Call(ref linkVector);
                              linkLoad.Y = Singletons.SingletonHolder074.Call(ref linkVector);
                          }
                          // The node force takes the possibly transformed X and Y, the node value
                          // of linkNode and the load case's model value before being stored on the
                          // load case.
                          AnalysisModel.ForceInNode linkForce = Singletons.SlotHolder018.Call();
                          Singletons.Sentinel146.Invoke(linkForce, linkLoad.X);
                          Singletons.InstanceHolder1068.Invoke(linkForce, linkLoad.Y);
                          Singletons.InstanceHolder1195.Invoke(linkForce, Singletons.InstanceHolder0277.Invoke(linkNode));
                          Singletons.Sentinel1402.Invoke(linkForce, Singletons.CaseModelAccessor.Invoke(loadCase));
                          Singletons.InstanceHolder1369.Invoke(Singletons.SelfInstanceHolder043.Invoke(loadCase), linkForce);
                      }
                  }
                  else {
                      // Fixing devices are searched only when no link matched, using the same
                      // match object's fixing point predicate.
                      SyneLin.DRDesign.FixingDevicePoint2D fixingPoint = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<SyneLin.DRDesign.FixingDevicePoint2D>(Singletons.SingletonHolder1172.Invoke(Singletons.SingletonHolder135.Invoke(drModel))), match.MatchesFixingPoint);
                      if ((fixingPoint != null)) {
                          AnalysisModel.Node fixingNode = null;
                          // If the fixing device has no entry in NodesByFixingDevice, the impulse
                          // is dropped without any force or moment.
                          if ((Singletons.InstanceHolder0322.Invoke(NodesByFixingDevice, Singletons.SingletonHolder086.Invoke(fixingPoint), ref fixingNode) == true)) {
                              GALVENO.StructModel.Loading.LoadImpulse fixingLoad = Singletons.InstanceHolder07410.Call(Singletons.SingletonHolder007.Invoke(match.Impulse), Singletons.InstanceHolder04310.Invoke(modelSetup));
                              if ((Singletons.InstanceHolder0779.Invoke(match.Impulse) == GALVENO.StructModel.Loading.LoadType.Force)) {
                                  if ((Singletons.SingletonHolder0615.Call(Singletons.InstanceHolder1125.Invoke(match.Impulse), 1E-06) == false)) {
                                      System.Windows.Vector fixingVector = default;
                                      Singletons.SingletonHolder0246.Call(ref fixingVector, fixingLoad.X, fixingLoad.Y);
                                      fixingVector = Singletons.SingletonHolder0328.Call(fixingVector, Singletons.InstanceHolder1125.Invoke(match.Impulse));
                                      fixingLoad.X = Singletons.DefaultHolder402.Call(ref fixingVector);
                                      fixingLoad.Y = Singletons.SingletonHolder074.Call(ref fixingVector);
                                  }
                                  // Unlike the link branch, this force also gets one more field
                                  // set to 0 before it is stored.
                                  AnalysisModel.ForceInNode fixingForce = Singletons.SlotHolder018.Call();
                                  Singletons.InstanceHolder1195.Invoke(fixingForce, Singletons.InstanceHolder0277.Invoke(fixingNode));
                                  Singletons.Sentinel1402.Invoke(fixingForce, Singletons.CaseModelAccessor.Invoke(loadCase));
                                  Singletons.Sentinel146.Invoke(fixingForce, fixingLoad.X);
                                  Singletons.InstanceHolder1068.Invoke(fixingForce, fixingLoad.Y);
                                  Singletons.SingletonHolder1024.Invoke(fixingForce, 0);
                                  Singletons.InstanceHolder1369.Invoke(Singletons.SelfInstanceHolder043.Invoke(loadCase), fixingForce);
                              }
                              // Force and moment are tested separately, so an impulse of any other
                              // load type produces nothing at this node.
                              if ((Singletons.InstanceHolder0779.Invoke(match.Impulse) == GALVENO.StructModel.Loading.LoadType.Moment)) {
                                  // A moment uses only the Z component of the converted load; the
                                  // two other assigned fields are set to 0 and X/Y are ignored.
                                  AnalysisModel.MomentInNode fixingMoment = Singletons.HollowKey.Call();
                                  Singletons.MomentNodeAssigner.Invoke(fixingMoment, Singletons.InstanceHolder0277.Invoke(fixingNode));
                                  Singletons.InstanceHolder1317.Invoke(fixingMoment, Singletons.CaseModelAccessor.Invoke(loadCase));
                                  Singletons.InstanceHolder0426.Invoke(fixingMoment, 0);
                                  Singletons.MomentDirectionAssigner.Invoke(fixingMoment, 0);
                                  Singletons.InstanceHolder833.Invoke(fixingMoment, fixingLoad.Z);
                                  // Moments are stored through a different collection of the load
                                  // case than forces.
                                  Singletons.InstanceHolder0893.Invoke(Singletons.InstanceHolder1163.Invoke(loadCase), fixingMoment);
                              }
                          }
                      }
                      else {
                          // Reached only when the impulse matched neither a link nor a fixing
                          // device; a node already registered for the impulse's point takes the
                          // load directly, with the same force and moment handling as the fixing
                          // device branch.
                          if ((Singletons.Sentinel482.Invoke(NodesByPoint, Singletons.InstanceHolder30.Invoke(match.Impulse)) == true)) {
                              AnalysisModel.Node pointNode = null;
                              // The containment check above has already passed, so this lookup is
                              // expected to find the node; the result is still tested before use.
                              if ((Singletons.InstanceHolder0322.Invoke(NodesByPoint, Singletons.InstanceHolder30.Invoke(match.Impulse), ref pointNode) == true)) {
                                  GALVENO.StructModel.Loading.LoadImpulse pointLoad = Singletons.InstanceHolder07410.Call(Singletons.SingletonHolder007.Invoke(match.Impulse), Singletons.InstanceHolder04310.Invoke(modelSetup));
                                  if ((Singletons.InstanceHolder0779.Invoke(match.Impulse) == GALVENO.StructModel.Loading.LoadType.Force)) {
                                      if ((Singletons.SingletonHolder0615.Call(Singletons.InstanceHolder1125.Invoke(match.Impulse), 1E-06) == false)) {
                                          System.Windows.Vector pointVector = default;
                                          Singletons.SingletonHolder0246.Call(ref pointVector, pointLoad.X, pointLoad.Y);
                                          pointVector = Singletons.SingletonHolder0328.Call(pointVector, Singletons.InstanceHolder1125.Invoke(match.Impulse));
                                          pointLoad.X = Singletons.DefaultHolder402.Call(ref pointVector);
                                          pointLoad.Y = Singletons.SingletonHolder074.Call(ref pointVector);
                                      }
                                      AnalysisModel.ForceInNode pointForce = Singletons.SlotHolder018.Call();
                                      Singletons.InstanceHolder1195.Invoke(pointForce, Singletons.InstanceHolder0277.Invoke(pointNode));
                                      Singletons.Sentinel1402.Invoke(pointForce, Singletons.CaseModelAccessor.Invoke(loadCase));
                                      Singletons.Sentinel146.Invoke(pointForce, pointLoad.X);
                                      Singletons.InstanceHolder1068.Invoke(pointForce, pointLoad.Y);
                                      Singletons.SingletonHolder1024.Invoke(pointForce, 0);
                                      Singletons.InstanceHolder1369.Invoke(Singletons.SelfInstanceHolder043.Invoke(loadCase), pointForce);
                                  }
                                  if ((Singletons.InstanceHolder0779.Invoke(match.Impulse) == GALVENO.StructModel.Loading.LoadType.Moment)) {
                                      AnalysisModel.MomentInNode pointMoment = Singletons.HollowKey.Call();
                                      Singletons.MomentNodeAssigner.Invoke(pointMoment, Singletons.InstanceHolder0277.Invoke(pointNode));
                                      Singletons.InstanceHolder1317.Invoke(pointMoment, Singletons.CaseModelAccessor.Invoke(loadCase));
                                      Singletons.InstanceHolder0426.Invoke(pointMoment, 0);
                                      Singletons.MomentDirectionAssigner.Invoke(pointMoment, 0);
                                      Singletons.InstanceHolder833.Invoke(pointMoment, pointLoad.Z);
                                      Singletons.InstanceHolder0893.Invoke(Singletons.InstanceHolder1163.Invoke(loadCase), pointMoment);
                                  }
                              }
                          }
                          else {
                              // With no direct node, the impulse point is located on member
                              // segments in the model, giving segments grouped by member part; a
                              // null or empty result means the point lies on no member and the
                              // impulse is dropped.
                              System.Collections.Generic.IDictionary<SyneLin.DRDesign.MemberPart2D, System.Collections.Generic.IList<CI.Geometry2D.ISegment2D>> segmentsByMember = Singletons.SegmentsByMemberHolder.Invoke(Singletons.InstanceHolder30.Invoke(match.Impulse), Singletons.SingletonHolder135.Invoke(drModel), true);
                              // loadDirection is read here but not used by any step below.
                              GALVENO.StructModel.Loading.LoadDirection loadDirection = Singletons.InstanceHolder03511.Invoke(match.Impulse);
                              if (((segmentsByMember != null) 
                                          && (Singletons.InstanceHolder1238.Invoke(segmentsByMember) > 0))) {
                                  // Only the first member part of the dictionary is used, even if
                                  // the point lies on segments of several member parts.
                                  System.Collections.Generic.KeyValuePair<SyneLin.DRDesign.MemberPart2D, System.Collections.Generic.IList<CI.Geometry2D.ISegment2D>> firstEntry = System.Linq.Enumerable.First(segmentsByMember);
                                  // Reference comparison: the mapper is swapped only when the
                                  // member part object differs from the one cached for the
                                  // previous impulse.
                                  if ((!object.ReferenceEquals(currentMemberPart, Singletons.SingletonHolder0806.Call(ref firstEntry)))) {
                                      // The previous member's mapper is released before a new one
                                      // is fetched, so at most one mapper is held at a time.
                                      if ((loadMapper != null)) {
                                          Singletons.SingletonHolder0664.Call(loadMapper);
                                      }
                                      loadMapper = FindMemberRecord(Singletons.SingletonHolder0806.Call(ref firstEntry));
                                      if ((loadMapper == null)) {
                                          // If no record exists for the member, the impulse is
                                          // skipped. The old mapper has already been released and
                                          // currentMemberPart is cleared, so the next impulse on
                                          // any member fetches its mapper again.
                                          currentMemberPart = null;
                                          continue;
                                      }
                                      // Stored only after a mapper was found, so currentMemberPart
                                      // and loadMapper stay in step.
                                      currentMemberPart = Singletons.SingletonHolder0806.Call(ref firstEntry);
                                  }
                                  // The 2D impulse point is turned into a 3D point for the
                                  // mapper's PointLoad.
                                  CI.Geometry3D.IPoint3D loadPoint = Singletons.BlankTicket.Call(Singletons.SelfInstanceHolder016.Call(Singletons.Holder09.Invoke(Singletons.InstanceHolder30.Invoke(match.Impulse))));
                                  GALVENO.StructModel.Loading.LoadImpulse freeLoad = Singletons.InstanceHolder07410.Call(Singletons.SingletonHolder007.Invoke(match.Impulse), Singletons.InstanceHolder04310.Invoke(modelSetup));
                                  if ((Singletons.InstanceHolder0779.Invoke(match.Impulse) == GALVENO.StructModel.Loading.LoadType.Force)) {
                                      // Only force impulses get the X/Y transform; for moments the
                                      // converted components are used as they are.
                                      if ((Singletons.SingletonHolder0615.Call(Singletons.InstanceHolder1125.Invoke(match.Impulse), 1E-06) == false)) {
                                          System.Windows.Vector freeVector = default;
                                          Singletons.SingletonHolder0246.Call(ref freeVector, freeLoad.X, freeLoad.Y);
                                          freeVector = Singletons.SingletonHolder0328.Call(freeVector, Singletons.InstanceHolder1125.Invoke(match.Impulse));
                                          freeLoad.X = Singletons.DefaultHolder402.Call(ref freeVector);
                                          freeLoad.Y = Singletons.SingletonHolder074.Call(ref freeVector);
                                      }
                                  }
                                  // Components 0, 1 and 2 stand for X, Y and Z and are sent to the
                                  // mapper one at a time, with the index telling it which one.
                                  for (int component = 0; (component < 3); component = (component + 1)) {
                                      double componentValue = 0;
                                      switch (component) {
                                          case 0:
                                              componentValue = freeLoad.X;
                                              break;
                                          case 1:
                                              componentValue = freeLoad.Y;
                                              break;
                                          case 2:
                                              componentValue = freeLoad.Z;
                                              break;
                                      }
                                      // Near-zero components within 1E-09 are skipped; for
                                      // example, with X = 0, Y = -5 and Z = 0 only component 1
                                      // reaches ComputeForces.
                                      if ((Singletons.SingletonHolder0615.Call(componentValue, 1E-09) == false)) {
                                          // The mapper spreads one scalar component over nodes of
                                          // the member and returns one node force per affected
                                          // node, using 1E-05 as its tolerance.
                                          System.Collections.Generic.IList<AnalysisModel.ForceInNode> nodeForces = loadMapper.ComputeForces(new Singletons.FreeLoadMapper.PointLoad(loadPoint, componentValue), component, 1E-05);
                                          System.Collections.Generic.IEnumerator<AnalysisModel.ForceInNode> forceEnumerator;
                                          if ((Singletons.InstanceHolder0779.Invoke(match.Impulse) == GALVENO.StructModel.Loading.LoadType.Force)) {
                                              forceEnumerator = Singletons.InstanceHolder018.Invoke(nodeForces);
                                              try {
                                                  for (; Singletons.InstanceHolder0594.Invoke(forceEnumerator); ) {
                                                      AnalysisModel.ForceInNode nodeForce = Singletons.InstanceHolder13110.Invoke(forceEnumerator);
                                                      // Each returned force is kept only if it passes a
                                                      // check at 1E-05; the survivors get the load case's
                                                      // model value and are stored on the load case.
                                                      if ((Singletons.InstanceHolder0506.Invoke(nodeForce, 1E-05) == true)) {
                                                          Singletons.Sentinel1402.Invoke(nodeForce, Singletons.CaseModelAccessor.Invoke(loadCase));
                                                          Singletons.InstanceHolder1369.Invoke(Singletons.SelfInstanceHolder043.Invoke(loadCase), nodeForce);
                                                      }
                                                  }
                                              }
                                              finally {
                                                  if ((forceEnumerator != null)) {
                                                      Singletons.InstanceHolder211.Invoke(forceEnumerator);
                                                  }
                                              }
                                          }
                                          // For moment impulses the mapper's output is still a
                                          // list of node forces; each one that passes the same
                                          // 1E-05 check is turned into a MomentInNode instead of
                                          // being stored itself.
                                          if ((Singletons.InstanceHolder0779.Invoke(match.Impulse) == GALVENO.StructModel.Loading.LoadType.Moment)) {
                                              forceEnumerator = Singletons.InstanceHolder018.Invoke(nodeForces);
                                              try {
                                                  for (; Singletons.InstanceHolder0594.Invoke(forceEnumerator); ) {
                                                      AnalysisModel.ForceInNode componentForce = Singletons.InstanceHolder13110.Invoke(forceEnumerator);
                                                      if ((Singletons.InstanceHolder0506.Invoke(componentForce, 1E-05) == true)) {
                                                          AnalysisModel.MomentInNode nodeMoment = Singletons.HollowKey.Call();
                                                          Singletons.MomentNodeAssigner.Invoke(nodeMoment, Singletons.InstanceHolder0936.Invoke(componentForce));
                                                          Singletons.InstanceHolder1317.Invoke(nodeMoment, Singletons.CaseModelAccessor.Invoke(loadCase));
                                                          // The moment copies its node, the two fields that
                                                          // are 0 in the direct moment branches, and its value
                                                          // from the computed force.
                                                          Singletons.InstanceHolder0426.Invoke(nodeMoment, Singletons.HolderAtlas.Invoke(componentForce));
                                                          Singletons.MomentDirectionAssigner.Invoke(nodeMoment, Singletons.DefaultHolder13.Invoke(componentForce));
                                                          Singletons.InstanceHolder833.Invoke(nodeMoment, Singletons.ForceValue.Invoke(componentForce));
                                                          Singletons.InstanceHolder0893.Invoke(Singletons.InstanceHolder1163.Invoke(loadCase), nodeMoment);
                                                      }
                                                  }
                                              }
                                              finally {
                                                  if ((forceEnumerator != null)) {
                                                      Singletons.InstanceHolder211.Invoke(forceEnumerator);
                                                  }
                                              }
                                          }
                                      }
                                  }
                              }
                          }
                      }
                  }
              }
          }
          finally {
              // Disposes the impulse enumerator whether the loop ends normally, through continue
              // paths or by an exception.
              if ((impulseEnumerator != null)) {
                  Singletons.InstanceHolder211.Invoke(impulseEnumerator);
              }
          }
          // The mapper still cached for the last member part is released once all impulses are
          // handled; this step runs only when the loop completes without an exception.
          if ((loadMapper != null)) {
              Singletons.SingletonHolder0664.Call(loadMapper);
          }
      }
  }
  
}
