/*
 * Decides two flags for the members that meet at a connection point. SetBearingMemberInConnection
 * builds geometry for each connected member, passes it with a node at the connection centre to
 * FindBearingMember, and marks only the member it returns as bearing. SetMemberTypeInConnection
 * marks each member continuous unless it is a segment member or has a count of one at the point.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using PrideZa.BIM.Common;
using static PrideZa.BIM.Common.ItemsSorter;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.Connections.Tools
{
    public class ConnectionPointConfigurator : IConnectionPointConfigurator
    {
        public ConnectionPointConfigurator()
        {
        }

        public void SetBearingMemberInConnection(IConnectionPoint connectionPoint)
        {
			//members which are beam/column slices
			IEnumerable<(Member member, bool setAsBearing)> beamMembers = connectionPoint.ConnectedMembers.Select(b =>
			{
				var designMember = b.DesignMember;
				var member1D = designMember.CurveMemberIds()[0] as IMember1D;
				var memberBeg = member1D.GetTransformationMatrix(0d);
				var beginPoint = (designMember.CurveMemberIds()[0] as IMember1D).Geometry[0].StartPoint;
				// The end point comes from the last segment of the last curve member, so a member
				// made of several curve members is measured along its full length.
				var endOfMember = (designMember.CurveMemberIds()[designMember.CurveMemberIds().Count - 1] as IMember1D).Geometry;
				var endPoint = endOfMember[endOfMember.Count - 1].EndPoint;
				var memberSize = member1D.CrossSections()[0].Bounds;
				
				// Members that are not columns are offered as bearing candidates.
				return (member:new Member(b,memberBeg,beginPoint,endPoint,memberSize), setAsBearing: !b.IsColumn());
			});

            int revitId = 0;
			var centerPoint = new Point3D(connectionPoint.Center);
            var boundingBox = new BoundingBox3D();
			var boundingBoxBeam = beamMembers.FirstOrDefault();
			var beamNode = new Node(revitId, centerPoint, boundingBox, boundingBoxBeam.member);
			var setBearing = beamMembers.FindBearingMember(beamNode);
		
			foreach (var cpMember in connectionPoint.ConnectedMembers)
            {
				// Every member other than the one returned is reset to false.
				if(setBearing.member.Object == cpMember)
				{
					cpMember.SetIsBearingMember(true);
				}
                else
                    cpMember.SetIsBearingMember(false);
            }
        }

		public void SetMemberTypeInConnection(IConnectionPoint connectionPoint)
		{
			foreach (var connectedMember in connectionPoint.ConnectedMembers)
			{
				connectedMember.SetIsMemberContinous(IsMemberContinuous(connectionPoint, connectedMember.DesignMember));
			}
		}


		private static bool IsMemberContinuous(IConnectionPoint connectionPoint, IDesignMember designMember)
		{

			if (connectionPoint.IsSegmentMember(designMember))
			{
				return false;
			}

			// A count of exactly one gives false, and any other count falls through to true.
			if (connectionPoint.NumberOfConnectedMembers(designMember) == 1)
			{
				return false;
			}

			return true;
		}
	}
}
