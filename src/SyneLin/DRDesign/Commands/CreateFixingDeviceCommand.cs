/*
 * Builds a fixing device on a 2D model from a parameter object, at a point resolved on a base
 * member. Execute returns null for other parameter types or non-2D models, and records an
 * outside-model issue when the point cannot be resolved or lies on no wall base line. Otherwise it
 * creates a group holding the device, plus a separate support group when a hoist is requested.
 */
using SyneLin.DRDesign.Nonconformity.Issues;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign.Commands
{
	[System.Runtime.InteropServices.Guid("BDC42A11-AA12-4FBA-8EB4-57184408EA21")]
	public class CreateFixingDeviceCommand : DRDesignCommandBase
	{
		public CreateFixingDeviceCommand() : base()
		{
		}

		public override object ExecuteCommand(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext context, object param, IDRModel model)
		{
			return Execute(context, param, model);
		}
		public static FixingDevicePoint2D Execute(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext context, object param, IDRModel baseModel)
		{
			IFixingDeviceParam elem = param as IFixingDeviceParam;
			if (elem == null)
				return null;
			if (baseModel is IDRModel2D)
			{
				IDRModel2D model = baseModel as IDRModel2D;
				var wallPoint = Member2DHelper.GetPointOnMember(context, model, elem.BaseMemberID, new Point(elem.X, elem.Y), elem.CoordinateSystem);
				// No resolvable point: the issue carries only the coordinate system and base
				// member, since there is no point to attach.
				if (wallPoint == null)
				{
					Member2DHelper.CreateIssueOnModel(context, model, new FixingDevicePoint2D()
					{
						CoordinateSystem = elem.CoordinateSystem,
						BaseMemberID = elem.BaseMemberID
					}, elem, typeof(IssueFixingDeviceOutsideModel));
					return null;
				}

				Point issuePt = wallPoint.Point;
				// The counter lets the issue fire only after the last wall has been checked and
				// failed; a model with no Wall2D parts skips the loop and goes on to create the
				// device.
				int wallsCount = 0;
				foreach (Wall2D wall in model.Member.Parts.OfType<Wall2D>())
				{
					wallsCount++;
					if (Common.IsPointOnLine(wall.BaseLine, ref issuePt, true))
						break;

					if (wallsCount == model.Member.Parts.OfType<Wall2D>().Count())
					{
						Member2DHelper.CreateIssueOnModel(context, model, new FixingDevicePoint2D()
						{
							CoordinateSystem = elem.CoordinateSystem,
							Point = wallPoint,
							BaseMemberID = elem.BaseMemberID
						}, elem, typeof(IssueFixingDeviceOutsideModel));
						return null;
					}
				}

				// The device group is created from the parameter object, while the hoist group
				// below is created without one.
				Model2DGroup grp = (model.Factory as IDRModelFactory2D).NewModel2DGroup(context, elem);
				FixingDevicePoint2D bar1 = (model.Factory as IDRModelFactory2D).NewFixingDevice(context, grp);
				bar1.Name = elem.Name;
				bar1.Point = wallPoint;
				bar1.CoordinateSystem = elem.CoordinateSystem;
				bar1.Material = MaterialHelper.GetFixingDeviceMaterial(context, model, elem.MaterialID);
				bar1.BaseMemberID = elem.BaseMemberID;
				// The hoist is placed at the same point and takes the device name, but it is not
				// returned.
				if (elem.NeedHoist)
				{
					Model2DGroup grpH = (model.Factory as IDRModelFactory2D).NewModel2DGroup(context, null);
					Support hoist = (model.Factory as IDRModelFactory2D).NewSupport(context, grpH);
					(hoist as PointSupport2D).Point = wallPoint;
					hoist.TagName = elem.HoistName;
					hoist.DRFactor = elem.DRFactor;
					hoist.Angle = elem.HoistAngle;
					hoist.CoordinateSystem = elem.CoordinateSystem;
					(hoist as PointSupport2D).Type = elem.HoistType;
					hoist.Name = elem.Name;
				}
				return bar1;
			}
			return null;
		}
	}
}
