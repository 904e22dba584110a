/*
 * Converts open-model objects into the matching structural-model objects. The Creator methods look
 * up an existing structural object by the Guid of the open object and create one through the
 * modify context only when none is found, so a repeated call returns the same instance. The
 * Convert methods fill an already created structural object from its open counterpart and resolve
 * cross references through GetStructureObject with the same creator, model, reference map and
 * messages. Both Convert methods return true on every path, even when the objects are of
 * unexpected types and nothing is copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using CI.Common;
using CI.CrossSection;
using CI.DataModel;
using CI.Geometry;
using CI.Geometry.Curve3D;
using CI.Geometry3D;
using CI.GraphicsModel;
using CI.Loading;
using CI.ProjectData;
using CI.ReinforcedSection;
using CI.ServiceTypes.PhysicalDimensionsEnumHelper;
using CI.ServiceTypes.Utils;
using CI.Service_Interface;
using GALVENO.StructModel;
using GALVENO.StructModel.CheckMember;
using GALVENO.StructModel.Geometry.Curve3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StructuralAnalysisResults;
using GALVENO.StructModel.StructuralAnalysisResults.ResultCase;
using CI.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// Object factory which creates CAO classes
	/// </summary>
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Copies the settings of an open-model combination onto the structural one and rebuilds
		/// its item list. Nothing is changed unless both objects have the expected combination
		/// types.
		/// </summary>
		private bool ConvertCombiInputEC(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			GALVENO.StructModel.Loading.CombiInputEC smModel = smObj as GALVENO.StructModel.Loading.CombiInputEC;
			if (smModel != null)
			{
				SyneLin.OpenModel.Loading.CombiInputEC openModelEC = openObj as SyneLin.OpenModel.Loading.CombiInputEC;
				if (openModelEC != null)
				{
					smModel.IsEmptyCombo = openModelEC.IsEmptyCombo;
					// The open usage type is stored as its integer value, while the other enums
					// below are cast directly, which keeps their numeric values.
					smModel.ECUsageType = (int)openModelEC.ECUsageType;
					smModel.EvaluationCase = openModelEC.EvaluationCase;
					smModel.TypeOfCombi = (GALVENO.StructModel.Loading.TypeOfCombi)openModelEC.TypeOfCombi;
					smModel.AutoName = openModelEC.AutoName;
					smModel.TypeCalculation = (GALVENO.StructModel.Loading.TypeCalculationCombi)openModelEC.TypeCalculation;
					// A fresh list replaces any previous items. It is assigned before the loop so
					// that the duplicate lookup below sees the items added so far.
					List<ICombiItem> list = new List<ICombiItem>();
					smModel.CombiItems = list;
					foreach (SyneLin.OpenModel.Loading.CombiItem combiItemOpenModel in openModelEC.CombiItems)
					{
						GALVENO.StructModel.Loading.CombiItem combiItem = new GALVENO.StructModel.Loading.CombiItem();
						
						combiItem.Coef = combiItemOpenModel.Coef;
						if(combiItemOpenModel.LoadCaseRef!= null)
						{
							// The referenced load case is resolved or created through the shared
							// reference map. If it is not an ILoadCase, the item's LoadCase
							// becomes null.
							var loadCase = GetStructureObject(creator, combiItemOpenModel, "Combi", combiItemOpenModel.LoadCaseRef, openModel, refMap, messages);
							combiItem.LoadCase = loadCase as GALVENO.StructModel.Loading.ILoadCase;

							// Repeated load cases are merged by adding their coefficients. For
							// example, items (LC1, 1.35) and (LC1, 0.15) give a single item LC1
							// with 1.5.
							var firstOrDefault = smModel.CombiItems.FirstOrDefault(x => x.LoadCase == combiItem.LoadCase);
							if (firstOrDefault is not null)
							{
								firstOrDefault.Coef += combiItem.Coef;
								// A merged item is not added again, and its CombiInputRef is not
								// read.
								continue;
							}
						}
						// An item may reference a load case, a nested combination, or both. Each
						// reference is resolved independently.
						if (combiItemOpenModel.CombiInputRef != null)
						{
							var loadCase = GetStructureObject(creator, combiItemOpenModel, "Combi", combiItemOpenModel.CombiInputRef, openModel, refMap, messages);
							combiItem.CombiInput = loadCase as GALVENO.StructModel.Loading.ICombiInput;
						}

						smModel.CombiItems.Add(combiItem);
					}
				}
			}
			return true;
		}

	
		/// <summary>
		/// Get-or-create by Guid. The existing container is searched first so that a substructure
		/// shared by several references is created only once.
		/// </summary>
		private object CreatorSubStructure(StructuralModelCreator creator, object openObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			var subStructure = creator.StructuralModel.GetContainer<GALVENO.StructModel.Structure.ISubStructure>().FirstOrDefault(s => s.Guid == (openObj as SyneLin.OpenModel.Model.SubStructure).Guid);
			if (subStructure == null)
			{
				subStructure = creator.StructuralModel.UseModifyCtx().SubStructureCreate((openObj as SyneLin.OpenModel.Model.SubStructure).Guid);
			}
			return subStructure;
		}

		private object CreatorConnectionPoint(StructuralModelCreator creator, object openObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			var point = creator.StructuralModel.GetContainer<GALVENO.StructModel.Structure.IConnectionPoint>().FirstOrDefault(cp => cp.Guid == (openObj as SyneLin.OpenModel.Connection.ConnectionPoint).Guid);
			if (point == null)
			{
				// Only a newly created point is marked as no longer in creation. A point found in
				// the container is returned unchanged.
				point = creator.StructuralModel.UseModifyCtx().ConnectionPointCreate((openObj as SyneLin.OpenModel.Connection.ConnectionPoint).Guid);
				point.CreationInProgress = false;
			}
			return point;
		}

		private object CreatorPolyLine3D(StructuralModelCreator creator, object openObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			var polyline3D = creator.StructuralModel.GetContainer<CI.Geometry3D.IPolyLine3D>().FirstOrDefault(s => s.Guid == (openObj as SyneLin.OpenModel.Geometry3D.PolyLine3D).Guid);
			if (polyline3D == null)
			{
				polyline3D = creator.StructuralModel.UseModifyCtx().PolyLine3DCreate((openObj as SyneLin.OpenModel.Geometry3D.PolyLine3D).Guid);
			}
			return polyline3D;
		}

		/// <summary>
		/// Get-or-create by Guid for a segment. The concrete open type picks between a line segment
		/// and an arc segment. If the open object is neither, null is returned.
		/// </summary>
		private object CreatorSegment3D(StructuralModelCreator creator, object openObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			var segment3D = creator.StructuralModel.GetContainer<CI.Geometry3D.ISegment3D>().FirstOrDefault(s => s.Guid == (openObj as SyneLin.OpenModel.Geometry3D.Segment3D).Guid);
			if (segment3D == null)
			{
				if (openObj as SyneLin.OpenModel.Geometry3D.LineSegment3D != null)
				{
					segment3D = creator.StructuralModel.UseModifyCtx().LineSegment3DCreate((openObj as SyneLin.OpenModel.Geometry3D.Segment3D).Guid);
				}
				if (openObj as SyneLin.OpenModel.Geometry3D.ArcSegment3D != null)
				{
					segment3D = creator.StructuralModel.UseModifyCtx().ArcSegment3DCreate((openObj as SyneLin.OpenModel.Geometry3D.Segment3D).Guid);
				}
			}
			return segment3D;
		}

		private bool ConvertDesignMember(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			Console.WriteLine(creator.StructuralModel.GetContainer<IMember1D>().Count());
			// Merges the members already on the design member with those referenced by the open
			// model, then keeps only the ones accepted by SelectfromCommonLine.
			CI.Common.CheckMember.DesignMember designMemberSM = smObj as CI.Common.CheckMember.DesignMember;
			if (designMemberSM != null)
			{
				SyneLin.OpenModel.Model.DesignMember designMemberOpen = openObj as SyneLin.OpenModel.Model.DesignMember;
				if (designMemberOpen != null)
				{

				    designMemberSM.Guid =designMemberOpen.Guid;
				    designMemberSM.DesignMemberSource = designMemberOpen.DesignMemberSource;
				    //Member1Ds
				    IList<IMember1D> members1D = new List<IMember1D>();
				    foreach (var member in designMemberSM.Members1D)
				    {
					    members1D.Add(member as IMember1D);
				    }

				    foreach (var me in designMemberOpen.Member1DRefs)
				    {
					    // Each reference is resolved to a structural Member1D. A resolved object
					    // of another type is added as null.
					    OpenElementId openId = openModel.GetOpenId(me);
					    var sm = this.GetStructureObject(creator, openId, "Member1D", me, openModel, refMap, messages) as GALVENO.StructModel.Structure.Member1D;
					    members1D.Add(sm);
				    }

				    // The collection is emptied before re-adding because Add appends, and the kept
				    // members would otherwise appear twice.
				    designMemberSM.Members1D.Clear();
				    IList<IMember1D> validMembers;
				    // The list is replaced by validMembers, so only members returned by this
				    // selection are added to the design member.
				    Member1D.SelectfromCommonLine(members1D, true, true, out validMembers, null);
				    members1D = validMembers;
				    foreach (var m1d in members1D)
				    {
					    var isAdded = designMemberSM.Add(m1d, creator.StructuralModel);
				    }

				    // The check member is created only after its member list is complete.
				    creator.StructuralModel.UseModifyCtx().CheckMember1DCreate(designMemberSM);
				}
			}
			return true;
		}
    }
}
