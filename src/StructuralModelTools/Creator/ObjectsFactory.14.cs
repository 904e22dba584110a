/*
 * Converts open-model connection points and 1D members into their structural-model counterparts
 * within a partial factory class. ConvertConnectionPoint fixes the point location, then converts
 * each connected member. It turns a plain member into a design member where it can, and adds or
 * reuses a connected-member entry for it. Entries that hold a design member not touched in the
 * current pass are then dropped. ConvertMember1D copies the member's attributes and rebuilds its
 * element list from the element references, then sets the geometry. Both methods rely on the
 * shared Convert overloads, the reference map and the message list to resolve references and
 * report problems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.CrossSectionVisuals;
using GALVENO.StructModel.Structure;
using Fastest2Draw;
using PrideZa.Diagnostics;
using System.Xml.Linq;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure.SteelStructure;
using CI.Geometry3D;
using SyneLin.OpenModel.CrossSection;
using OM = SyneLin.OpenModel;
using Object = System.Object;
using SyneLin.OpenModel.Model;
using System.Diagnostics;
using SyneLin.OpenModel.Geometry3D;
using CI.StructelRules;
using SyneLin.OpenModel.Result;
using Point3D = CI.Geometry3D.Point3D;
using ConnectionPoint = GALVENO.StructModel.Structure.ConnectionPoint;
using Member1D = GALVENO.StructModel.Structure.Member1D;
using Element1D = GALVENO.StructModel.Structure.Element1D;
using SteelConnectedMember = GALVENO.StructModel.Structure.SteelStructure.ConnectedMember;
using SyneLin.OpenModel.Connection;
using GALVENO.StructModel.Structure.Concrete;
using GALVENO.StructModel.Structure.SteelStructure.ScemaObjects;
using SyneLin.OpenModel.Message;
using StructuralModelTools.OpenModelCreator;
using SyneLin.OpenModel.Concrete;
using CI.Material.Concrete;
using GALVENO.StructModel.Creator;
using CI.BasicTypes.Creator;
using CI.Geometry2DCreator;
using CI.StructelRules.CrossSectionRules;
using CI.CrossSection.Concrete;
using PrideZa.PluginAccessLayer.ConAPM;
using StructuralModelTools.DesignReport;
using CI.CrossSection.CrossSectionVisuals;
using CI.ReinforcedSection;
using CI.ReinforcedSectionCreator;
using CI.SevSocketService.Service;
using PrideZa.BCL;
using StructuralModelTools.Logger;
using CI.DataModel;
using CI.Common.CheckMember;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// A shared logger used below for tapered members without spans and for segment/element
        /// count mismatches.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.LogManager.GetIdeaLogger();

        /// <summary>
        /// Convert ConnectionPoint
        /// </summary>
        private bool ConvertConnectionPoint(StructuralModelCreator creator, Object openObj, Object smObj, OpenModel openModel, 
            ReferenceElementMap refMap, OpenMessages messages)
        {
            // Returns false, changing nothing, when either object is not the expected connection
            // point type.
            if (!(smObj is ConnectionPoint cp) || !(openObj is OM.Connection.ConnectionPoint cpOpen))
                return false;

            // Cleared first so that the list holds only the plain Member1D objects converted in
            // this call.
            cp.MembersNotInConnections.Clear();

            // connection point missing location. try connected elements
            if (cpOpen?.PointGeometry == null)
            {
                // With no point geometry, the location is derived from the connected members using
                // all points in the model. On failure a message is added and PointLocation is left
                // as it was.
                if (!ConnectionModelsTools.GetCenterFromMembers(creator.StructuralModel.GetContainer<IPoint3D>()
                    .Out(), cpOpen.ConnectedMembers, out IPoint3D pt1))
                {
                    messages.Add(new OpenMessage(MessageNumber.CPNotProcessedByConAPM, cpOpen, Message50640, string.Empty));
                }
                else
                    cp.PointLocation = pt1;
            }
            else
                cp.PointLocation = Convert(creator, cpOpen, Message13918, cpOpen?.PointGeometry, openModel, refMap, messages) as IPoint3D;

            // create Connected members
            var additionalMembers = new Dictionary<int, SteelConnectedMember>();
            foreach (var conMember in cpOpen.ConnectedMembers)
            {
                // The result may be a Member1D or a design member, depending on what the connected
                // member's geometry reference converts to.
                object obj = Convert(creator, conMember, Message49923, conMember.ConnectedMemberGeometry, openModel, refMap, messages);
                IMember1D member = null;
                IDesignMember designMember = null;

                if (obj is Member1D)
                {
                    member = obj as Member1D;
                    cp.MembersNotInConnections.Add(member);
                    // The member is still recorded as not in a connection. If a design member is
                    // created, member is nulled so that only the design-member branch below
                    // handles it.
                    designMember = DesignMemberCreator.CreateDesignMember(creator.StructuralModel, member);
                    if (designMember != null)
                        member = null;
                }
                else
                    designMember = obj as IDesignMember;

                if (member != null)
                {
                    var added = false;
                    // An existing entry for the same member is reused and keeps its own continuity
                    // and name. Only new entries copy IsContinuous and the name from the open
                    // data.
                    var smCM = cp.ConnectedMembers.FirstOrDefault(m => m.Member == member) as SteelConnectedMember;
                    if (smCM == null)
                    {
                        smCM = cp.CreateNewConnectedMember();
                        added = true;

                        smCM.IsContinuous = conMember.IsContinuous;
                        smCM.ConnectedMemberName = conMember.ConnectedMemberName;
                    }

                    smCM.Member = member;
                    if (added)
                    {
                        cp.ConnectedMembers.Add(smCM);

                        // a member which neither starts nor ends in the connection point passes through it
                        if (smCM.Member is IMember1D && cp.PointLocation != null)
                        {
                            var passesThrough = true;
                            // The first element's start point is tested against the location,
                            // first by Id and then by coordinates within 1e-6. For example, a
                            // member from (0,0,0) to (2,0,0) with the point at (1,0,0) matches
                            // neither end, so it passes through.
                            var firstPoint = (smCM.Member as IMember1D).Elements[0].Segment.StartPoint;
                            if ((firstPoint as IModelItem).Id == (cp.PointLocation as IModelItem).Id)
                                passesThrough = false;
                            else if (GeomOperation.IsEqual(cp.PointLocation, firstPoint, 1e-6))
                                passesThrough = false;

                            // Indexing the last element assumes the member has at least one
                            // element.
                            var elementsCount = (smCM.Member as IMember1D).Elements.Count();
                            var lastPoint = (smCM.Member as IMember1D).Elements[elementsCount - 1].Segment.EndPoint;
                            if ((lastPoint as IModelItem).Id == (cp.PointLocation as IModelItem).Id)
                                passesThrough = false;
                            else if (GeomOperation.IsEqual(cp.PointLocation, lastPoint, 1e-6))
                                passesThrough = false;

                            if (passesThrough)
                            {
                                // Only when the open model has no connections is a pass-through
                                // member marked continuous.
                                if (openModel.Connections == null || openModel.Connections.Count == 0)
                                {
                                    smCM.IsContinuous = true;
                                    cp.RemoveFromContainers();
                                }
                            }
                        }
                    }
                }

                if (designMember != null)
                {
                    var added = false;
                    var smCM = cp.ConnectedMembers.FirstOrDefault(m => m.DesignMember == designMember) as SteelConnectedMember;
                    if (smCM == null)
                    {
                        smCM = cp.CreateNewConnectedMember();
                        added = true;

                        smCM.IsContinuous = conMember.IsContinuous;
                        smCM.ConnectedMemberName = conMember.ConnectedMemberName;
                    }

                    // A design-member entry stores both the design member's Id and the design
                    // member itself as Member.
                    smCM.DesignMemberId = designMember.Id;
                    smCM.Member = designMember;
                    
                    if (added)
                        cp.ConnectedMembers.Add(smCM);

                    // Entries are keyed by their hash code, so an entry met again in the same pass
                    // is stored only once.
                    if (!additionalMembers.ContainsKey(smCM.GetHashCode()))
                        additionalMembers[smCM.GetHashCode()] = smCM;
                }
            }

            if (additionalMembers.Any())
            {
                // Any existing entry that holds a design member not among this pass's entries is
                // collected here. For example, with entries A and B and only A touched, B is
                // collected. They are removed in a second loop so that ConnectedMembers is not
                // changed while it is being enumerated.
                List<IConnectedMember> sameConnectedMemberList = new List<IConnectedMember>();
                foreach (IConnectedMember cm in cp.ConnectedMembers)
                {
                    {
                        if (cm.DesignMember is IDesignMember && !additionalMembers.ContainsKey(cm.GetHashCode()))
                            sameConnectedMemberList.Add(cm);
                    }
                }
                foreach (IConnectedMember cm in sameConnectedMemberList)
                {
                    // remove member from connection
                    var removedRes = cp.ConnectedMembers.Remove(cm);
                    cp.RemoveFromContainers();
                }

            }

            // add others
            cp.LocalName((int)cpOpen.ID);
            // The local name is set from the open ID on the line above, and the description comes
            // from the open name.
            cp.Description = cpOpen.Name;
            cp.RemoveFromContainers();
            return true;
        }

        /// <summary>
        /// Convert Member1D
        /// </summary>
        private bool ConvertMember1D(StructuralModelCreator creator, Object openObj, Object smObj, OpenModel openModel, 
            ReferenceElementMap refMap, OpenMessages messages)
        {
            // Unlike ConvertConnectionPoint, a type mismatch returns true here.
            if (!(smObj is Member1D member) || !(openObj is OM.Model.Member1D memberOpen))
                return true;

            member.Show = memberOpen.IsVisible();
            member.LocalName((int)memberOpen.ID);
            member.Description = memberOpen.GetNameForView();
            member.MemberType = Convert(creator, memberOpen.MemberType1D);
            // Start and end releases are converted through the reference map. A result that is not
            // a hinge becomes null.
            member.StartHinge = Convert(creator, memberOpen, Message50653, memberOpen.StartReleaseRef, openModel, refMap, messages) as IHingeElement1D;
            member.EndHinge = Convert(creator, memberOpen, Message50674, memberOpen.EndReleaseRef, openModel, refMap, messages) as IHingeElement1D;
            member.IdeaWarped = memberOpen.IsWarped();

            // The reference skeleton is used only if it converts to a tapered member.
            var changeSkeleton = Convert(creator, memberOpen, Message50691, memberOpen.ReferenceSkeleton, openModel, refMap, messages);
            IMemberTapered tapered = changeSkeleton as IMemberTapered;
            if (tapered != null)
            {
                member.MemberTapered = tapered;

                // The manual taper flag is set only when spans exist. A tapered member without
                // spans is kept but logged as a warning.
                if (tapered.Spans?.Count > 0)
                    member.MemberTaperedManual = true;
                else
                    ideaLogger.Warn($"Tapered member without spans memberID={memberOpen.ID}", null);
            }

            var elems = member.Elements;
            // The elements are cleared so that they are rebuilt solely from the open element
            // references below.
            elems.Clear();
            ICrossSection cs = null;
            // Without a reference element, cs stays null and each converted element keeps its own
            // cross-section.
            if (memberOpen.ReferenceElement != null)
                cs = Convert(creator, memberOpen, Message15634, memberOpen.ReferenceElement, openModel, refMap, messages) as ICrossSection;

            // create elements
            if (memberOpen?.ElementsRefs != null)
            foreach (var re in memberOpen?.ElementsRefs?.ToList())
            {
                // References that do not convert to an Element1D are skipped, which can leave
                // fewer elements than geometry segments.
                Element1D e = Convert(creator, memberOpen, Message50823, re, openModel, refMap, messages) as Element1D;
                if (e != null)
                {
                    var t = member.Elements;
                    t.Add(e);

                    if (cs != null)
                    {
                        // The shared cross-section is applied to every added element through both
                        // calls.
                        e.SetCs(cs);
                        e.UpdateCrossSection(cs);
                    }
                }
            }

            // The geometry is built after the elements are in place, from the member and its open
            // counterpart.
            member.SetGeometry(Convert(creator, messages, member, memberOpen));
            // The assertion only fires in debug builds. In other builds a mismatch is just logged
            // at debug level, and the method still returns true.
            Debug.Assert(member.Geometry.Segments.Count() == member.Elements.Count(), "Number of segments differs form number of elements on Member1D");
            if (member.Geometry.Segments.Count() != member.Elements.Count())
            {
                ideaLogger.Debug("Number of segments differs form number of elements on Member1D", null);
            }
            return true;
        }
        
    }
}
