/*
 * Gathers the positions along a chain of 2D beam groups where internal forces are read, plus extra
 * entries for the trimmed ends of the chain. BuildInternalForces pools positions from load
 * impulses, from user-given member forces and from each beam's start and end. It then hands the
 * pool to ArrangeForces, which keeps, per beam, a start entry and an end entry, or else one
 * default entry, and sorts the result in beam order. ComputeCrossSectionScale supplies the
 * narrowest cross-section width to the load impulses. BuildTrimForces looks only at the first and
 * last beams of the list, so the order of beams matters.
 */
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.ConcreteSetup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using Ioc.Services.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign.Commands
{
  public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
  {
    /// <summary>
    /// Returns the pruned, sorted positions for the beams; the order in which entries enter the
    /// pool does not matter, because the final order comes only from ArrangeForces.
    /// </summary>
    private static List<GroupSelector> BuildInternalForces(IScriptExecutionContext context, IInternalForceParam param, IDRModel2D model, List<Model2DGroup> beams, List<LoadImpulse2D> load_impulses)
    {
      List<GroupSelector> list = new List<GroupSelector>();
      // The narrowest cross-section width across all beams is passed to every load impulse as its
      // calcSoilH.
      double calcSoilH = CreateInternalForceCommand.ComputeCrossSectionScale(context, beams);
      foreach (LoadImpulse2D loadImpulse2D in load_impulses)
        list.AddRange((IEnumerable<GroupSelector>) loadImpulse2D.CreateHarmonicInternalForce(model, beams, calcSoilH));
      foreach (MemberInternalForce memberInternalForce in param.MemberInternalForces)
      {
        MemberInternalForce mif = memberInternalForce;
        // A beam matches when both model ids are set and equal, and its element type equals the
        // force's element type or that type's ToOpposite() value. The first match in beams wins,
        // and a force with no match is dropped.
        Model2DGroup model2DgGroup = beams.Find((Predicate<Model2DGroup>) (m =>
        {
          int? beamModelId = m.BeamModelId;
          int? modelId = mif.ModelId;
          if (!beamModelId.HasValue || !modelId.HasValue || beamModelId.Value != modelId.Value)
            return false;
          return m.ElementType == mif.GetElementType() || m.ElementType == mif.GetElementType().ToOpposite();
        }));
        if (model2DgGroup != null)
          list.Add(new GroupSelector()
          {
            Member2D = model2DgGroup,
            PosMember1D = memberInternalForce.MmaxI,
            PosType = memberInternalForce.PosType,
            Origin = ItemOrigin.Input
          });
      }
      // The start is tagged Center and the end is tagged End, so the pruning in ArrangeForces keeps
      // both unless a lower Center or a higher End exists.
      foreach (Model2DGroup beam in beams)
      {
        // Only beams carrying a Member1DAttribute get start and end entries; the end position is
        // the length of its Member2D2.
        Member1DAttribute attribute = beam.GetAttribute<Member1DAttribute>();
        if (attribute != null)
        {
          list.Add(new GroupSelector()
          {
            Member2D = beam,
            PosMember1D = 0.0,
            PosType = InternalForcesPosType.Center,
            Origin = ItemOrigin.Input
          });
          list.Add(new GroupSelector()
          {
            Member2D = beam,
            PosMember1D = attribute.Member2D2.Length,
            PosType = InternalForcesPosType.End,
            Origin = ItemOrigin.Input
          });
        }
      }
      return CreateInternalForceCommand.ArrangeForces(beams, list);
    }

    /// <summary>
    /// Prunes the pool in place to the boundary entries of each beam and returns them grouped by
    /// beam in the order of beams, each group sorted by position and then by PosType. Selectors
    /// whose Member2D is not in beams are not returned.
    /// </summary>
    private static List<GroupSelector> ArrangeForces(List<Model2DGroup> beams, List<GroupSelector> list)
    {
      List<GroupSelector> source1 = new List<GroupSelector>();
      foreach (GroupSelector force in list)
      {
        // All selectors of the same beam are sorted by position. The sort is stable, so among
        // equal positions the list order holds, and a Find below returns the lowest match.
        // Whatever is not picked as a keeper below is marked for removal.
        List<GroupSelector> harmonicInternalForceList = list.Where<GroupSelector>((Func<GroupSelector, bool>) (x => x.Member2D == force.Member2D)).OrderBy<GroupSelector, double>((Func<GroupSelector, double>) (x => x.PosMember1D)).ToList<GroupSelector>();
        // The start keeper is the lowest Center, or the lowest Section if the beam has no Center.
        GroupSelector harmonicInternalForce1 = harmonicInternalForceList.Find((Predicate<GroupSelector>) (x => x.PosType == InternalForcesPosType.Center));
        if (harmonicInternalForce1 != null)
          harmonicInternalForceList.Remove(harmonicInternalForce1);
        else if ((harmonicInternalForce1 = harmonicInternalForceList.Find((Predicate<GroupSelector>) (x => x.PosType == InternalForcesPosType.Section))) != null)
          harmonicInternalForceList.Remove(harmonicInternalForce1);
        // The end keeper is the highest End, or the highest Dynamic if the beam has no End.
        GroupSelector harmonicInternalForce2 = harmonicInternalForceList.LastOrDefault<GroupSelector>((Func<GroupSelector, bool>) (x => x.PosType == InternalForcesPosType.End));
        if (harmonicInternalForce2 != null)
          harmonicInternalForceList.Remove(harmonicInternalForce2);
        else if ((harmonicInternalForce2 = harmonicInternalForceList.LastOrDefault<GroupSelector>((Func<GroupSelector, bool>) (x => x.PosType == InternalForcesPosType.Dynamic))) != null)
          harmonicInternalForceList.Remove(harmonicInternalForce2);
        // A Default entry survives only when the beam has neither a start nor an end keeper. For
        // example, a beam holding only Default entries at 1.0 and 2.0 keeps just the one at 1.0.
        if (harmonicInternalForce1 == null && harmonicInternalForce2 == null)
        {
          GroupSelector harmonicInternalForce3 = harmonicInternalForceList.Find((Predicate<GroupSelector>) (x => x.PosType == InternalForcesPosType.Default));
          if (harmonicInternalForce3 != null)
            harmonicInternalForceList.Remove(harmonicInternalForce3);
        }
        // Each beam is processed once per selector it holds, so the same losers are collected
        // several times; Distinct below removes each of them once.
        source1.AddRange((IEnumerable<GroupSelector>) harmonicInternalForceList);
      }
      // Removing from list also changes the list the caller passed in.
      foreach (GroupSelector harmonicInternalForce in source1.Distinct<GroupSelector>())
        list.Remove(harmonicInternalForce);
      List<GroupSelector> internalForceList = new List<GroupSelector>();
      foreach (Model2DGroup beam in beams)
      {
        Model2DGroup currentGroup = beam;
        internalForceList.AddRange((IEnumerable<GroupSelector>) list.Where<GroupSelector>((Func<GroupSelector, bool>) (x => x.Member2D == currentGroup)).OrderBy<GroupSelector, double>((Func<GroupSelector, double>) (x => x.PosMember1D)).ThenBy<GroupSelector, InternalForcesPosType>((Func<GroupSelector, InternalForcesPosType>) (x => x.PosType)));
      }
      return internalForceList;
    }

    /// <summary>
    /// Returns the smallest bounds width over both cross sections of every beam with an
    /// IMember1DParam, skipping empty library names and sections that are not found. For example,
    /// widths 0.40, 0.30 and 0.35 give 0.30. If no section is found at all, the result is 1.0.
    /// </summary>
    private static double ComputeCrossSectionScale(IScriptExecutionContext context, List<Model2DGroup> beams)
    {
      double? nullable1 = new double?();
      foreach (Model2DGroup beam in beams)
      {
        IMember1DParam attribute = beam.GetAttribute<IMember1DParam>();
        if (attribute != null)
        {
          if (!string.IsNullOrEmpty(attribute.CrossSectionLib1))
          {
            ICrossSection crossSection = CrossSectionLibs.Instance.FindCrossSection(context.ProjectFile, attribute.CrossSectionLib1);
            if (crossSection != null)
            {
              Rect bounds = crossSection.Bounds;
              double num = !nullable1.HasValue ? bounds.Width : Math.Min(bounds.Width, nullable1.Value);
              nullable1 = new double?(num);
            }
          }
          if (!string.IsNullOrEmpty(attribute.CrossSectionLib2))
          {
            ICrossSection crossSection = CrossSectionLibs.Instance.FindCrossSection(context.ProjectFile, attribute.CrossSectionLib2);
            if (crossSection != null)
            {
              Rect bounds = crossSection.Bounds;
              double num = !nullable1.HasValue ? bounds.Width : Math.Min(bounds.Width, nullable1.Value);
              nullable1 = new double?(num);
            }
          }
        }
      }
      if (!nullable1.HasValue)
        nullable1 = new double?(1.0);
      return nullable1.Value;
    }

    /// <summary>
    /// Builds the force entries at the trimmed ends of the beam chain. Returns null when there are
    /// no beams or when neither end is trimmed; otherwise it returns a list that may be empty if no
    /// entry could be built.
    /// </summary>
    private static List<ResolvedForceEntry> BuildTrimForces(IScriptExecutionContext context, IInternalForceParam param, IDRModel2D model, List<Model2DGroup> beams)
    {
      GroupSectionFilter filter = new GroupSectionFilter();
      if (beams.Count == 0)
        return (List<ResolvedForceEntry>) null;
      filter.FirstGroup = (Model2DGroup) null;
      filter.SecondGroup = (Model2DGroup) null;
      // Only the first beam can be trimmed at its start (Begin or Both), and only the last beam at
      // its end (End or Both). A single beam set to Both fills both slots.
      Model2DGroup q = beams.FirstOrDefault<Model2DGroup>();
      if (q != null)
      {
        IMember1DParam attribute = q.GetAttribute<IMember1DParam>();
        if (attribute != null && (attribute.TrimMemberType == TrimMemberType.Begin || attribute.TrimMemberType == TrimMemberType.Both))
          filter.FirstGroup = q;
      }
      Model2DGroup w = beams.LastOrDefault<Model2DGroup>();
      if (w != null)
      {
        IMember1DParam attribute = w.GetAttribute<IMember1DParam>();
        if (attribute != null && (attribute.TrimMemberType == TrimMemberType.End || attribute.TrimMemberType == TrimMemberType.Both))
          filter.SecondGroup = w;
      }
      if (filter.FirstGroup == null && filter.SecondGroup == null)
        return (List<ResolvedForceEntry>) null;
      List<ResolvedForceEntry> designSectionList = new List<ResolvedForceEntry>();
      if (filter.FirstGroup != null)
      {
        Member1DAttribute attribute = filter.FirstGroup.GetAttribute<Member1DAttribute>();
        if (attribute != null && attribute.Member2D2 != null)
        {
          // The start is split at the first point of Member2D2 and read in Opposite orientation.
          // The solver point comes from model.Points through the filter's first-group test, which
          // reads the FirstGroup set above, so FirstGroup must be assigned before this lookup.
          IdaComPoint2D splitPoint = attribute.Member2D2.StartPoint;
          SolverData f = model.Points.FirstOrDefault<SolverData>(new Func<SolverData, bool>(filter.IsFirstGroupZeroSection));
          ResolvedForceEntry designSection = CreateInternalForceCommand.BuildInternalForce(param, beams, filter.FirstGroup, OrientationType.Opposite, splitPoint, f);
          if (designSection != null)
            designSectionList.Add(designSection);
        }
      }
      if (filter.SecondGroup != null)
      {
        Member1DAttribute attribute = filter.SecondGroup.GetAttribute<Member1DAttribute>();
        if (attribute != null && attribute.Member2D2 != null)
        {
          // The end is split at the end point of the last segment of Member2D2 and read in Basic
          // orientation, with the solver point chosen by the second-group test. A null result from
          // BuildInternalForce is skipped.
          IdaComPoint2D splitPoint = attribute.Member2D2.Segments.Last<ISegment2D>().EndPoint;
          SolverData f = model.Points.FirstOrDefault<SolverData>(new Func<SolverData, bool>(filter.IsSecondGroupNonZeroSection));
          ResolvedForceEntry designSection = CreateInternalForceCommand.BuildInternalForce(param, beams, filter.SecondGroup, OrientationType.Basic, splitPoint, f);
          if (designSection != null)
            designSectionList.Add(designSection);
        }
      }
      return designSectionList;
    }
  }
}
