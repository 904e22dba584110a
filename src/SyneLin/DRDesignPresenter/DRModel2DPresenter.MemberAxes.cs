/*
 * Helpers for the 2D design presenter that find wall parts for an id, decide which element types
 * are visible, and draw member axes and direction arrows into a scene. They look up data through
 * the model's member-part list and its group list, both reached from the same model token. The two
 * drawing methods walk only the groups that are Wall2D and read each group's Member1DAttribute
 * line. The lookup overloads map a member part, or a part id, to its owning Member1D group's
 * attribute.
 */
using App.Singletons;
using CI.GraphicModel.SectionItems;
using CI.Presenter;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRModel2DPresenter
	{
		private static IEnumerable<Wall2D> GetWalls(IDRModel2D model, int index)
		{
			// When walls carry the id directly, the deferred query below is returned, so it is
			// re-run each time the caller enumerates it.
			if (MemberPartsHolder.Invoke(TokenHolder133.Invoke(model)).OfType<Wall2D>().Any((Wall2D wall) => wall.Id == index))
			{
				return from w in MemberPartsHolder.Invoke(TokenHolder133.Invoke(model)).OfType<Wall2D>()
					where w.Id == index
					select w;
			}
			// Otherwise the id is treated as a group id. A group with a FrameJointAttribute yields
			// the walls of every joint member. Callers must handle the null returned when neither
			// case applies.
			Model2DGroup model2DGroup = (from g in InstanceHolder059.Invoke(TokenHolder133.Invoke(model))
				where g.Id == index
				select g).FirstOrDefault();
			if (model2DGroup != null && model2DGroup.HasAttribute<FrameJointAttribute>())
			{
				FrameJointAttribute attribute = model2DGroup.GetAttribute<FrameJointAttribute>();
				if (attribute != null && StaticHolder020.Invoke(attribute) != null)
				{
					List<Wall2D> list = DefaultHolder087.Call();
					List<FrameJointMemberAttribute>.Enumerator enumerator = InstanceHolder0707.Invoke(StaticHolder020.Invoke(attribute));
					try
					{
						while (TimerDial.Call(ref enumerator))
						{
							FrameJointMemberAttribute jointMember = InstanceHolder1397.Call(ref enumerator);
							// For each joint member, every wall whose Id equals that member's
							// Model2DGroupId is appended. Repeated group ids therefore add the
							// same walls more than once.
							SingletonHolder1296.Invoke(list, MemberPartsHolder.Invoke(TokenHolder133.Invoke(model)).OfType<Wall2D>().Where((Wall2D wall) => wall.Id == jointMember.Model2DGroupId));
						}
					}
					finally
					{
						enumerator.Dispose();
					}
					return list;
				}
			}
			return null;
		}

		private static bool IsTypeVisible(DRModel2DPresenterSetup setup, Type type)
		{
			// With this setup flag off, nothing is visible, whatever the type.
			if (!SingletonHolder062.Invoke(setup))
			{
				return false;
			}
			// When this setup value matches the resource string, only types that pass the check
			// against Wall2D or IReinforcement2D are shown. In every other case all types are
			// shown.
			if (ArborStore.Call(SingletonHolder0555.Invoke(setup), ResourceStringLookup.Get(2219)))
			{
				return InstanceHolder1343.Call(type, SingletonHolder1006.Call(typeof(Wall2D).TypeHandle)) || InstanceHolder1343.Call(type, SingletonHolder1006.Call(typeof(IReinforcement2D).TypeHandle));
			}
			return true;
		}

		private static void DrawMemberAxes(Matrix transform, IDRModel2D model, CI.SceneDrw2D.Scene2D scene)
		{
			// One pen is shared by every axis drawn in this call.
			CI.SceneDrw2D.Scene2D.Pen pen = SingletonHolder135.Call(SingletonHolder0063.Call(), -0.0005);
			WarmupHolder.Call();
			IEnumerator<Model2DGroup> enumerator = SingletonHolder77.Invoke(from g in InstanceHolder059.Invoke(TokenHolder133.Invoke(model))
				where g is Wall2D
				select g);
			try
			{
				while (InstanceHolder0105.Invoke(enumerator))
				{
					Member1DAttribute attribute = InstanceHolder1062.Invoke(enumerator).GetAttribute<Member1DAttribute>();
					// Drawing is skipped unless the attribute has a line and the helper applied to
					// the line's inner collection gives more than zero.
					if (attribute != null && InstanceHolder0584.Invoke(attribute) != null && SingletonHolder0882.Invoke(SingletonHolder0525.Invoke(InstanceHolder0584.Invoke(attribute))) > 0)
					{
						DrawPolyLine(scene, transform, InstanceHolder0584.Invoke(attribute), pen, null, true);
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					// The enumerator is released even when drawing throws.
					InstanceHolder0615.Invoke(enumerator);
				}
			}
		}

		private static void DrawMemberDirections(Matrix transform, IDRModel2D model, CI.SceneDrw2D.Scene2D scene, IList<int> ids)
		{
			// Length used for both arrows. Their head size is num / 3, so 0.5 gives a head of
			// about 0.167.
			double num = 0.5;
			IEnumerator<Model2DGroup> enumerator = SingletonHolder77.Invoke(from g in InstanceHolder059.Invoke(TokenHolder133.Invoke(model))
				where g is Wall2D
				select g);
			try
			{
				while (InstanceHolder0105.Invoke(enumerator))
				{
					Model2DGroup group = InstanceHolder1062.Invoke(enumerator);
					// Groups not listed in ids are skipped. The lookup is linear in ids for each
					// group.
					if (!ids.Any((int id) => id == group.Id))
					{
						continue;
					}
					Member1DAttribute attribute = group.GetAttribute<Member1DAttribute>();
					if (attribute != null && InstanceHolder0584.Invoke(attribute) != null && SingletonHolder0882.Invoke(SingletonHolder0525.Invoke(InstanceHolder0584.Invoke(attribute))) > 0)
					{
						CI.Geometry2D.IdaComPoint2D start = TokenHolder088.Invoke(InstanceHolder0584.Invoke(attribute));
						// The direction runs from the line's start point to the point taken from
						// the first element of its inner collection.
						CI.Geometry2D.IdaComPoint2D end = SelfHolder074.Invoke(SingletonHolder0525.Invoke(InstanceHolder0584.Invoke(attribute)).FirstOrDefault());
						CI.GiCL2D.Direction direction = InstanceHolder0319.Call(SingletonHolder15.Call(start), SingletonHolder15.Call(end));
						System.Windows.Vector normal = InstanceHolder107.Call(InstanceHolder0942.Call(SingletonHolder0965.Call(direction)));
						SingletonHolder069.Call(ref normal);
						CI.SceneDrw2D.Scene2D.Pen directionPen = SingletonHolder135.Call(SelfHolder030.Call(), -0.0005);
						InstanceHolder1184.Invoke(directionPen, -0.003, 0.5);
						// The direction arrow uses its own pen. Its end point is start plus
						// direction scaled by num.
						DrawArrow(scene, transform, SingletonHolder15.Call(SingletonHolder0243.Call(start, SelfHolder101.Call(InstanceHolder1435.Call(direction, num), 5.0))), SingletonHolder15.Call(InstanceHolder0162.Call(start, InstanceHolder1435.Call(direction, num))), null, CI.SceneDrw2D.Scene2D.CommonShape.Arrow, num / 3.0, directionPen, null);
						CI.SceneDrw2D.Scene2D.Pen normalPen = SingletonHolder135.Call(ColorHolder.Call(), -0.0005);
						InstanceHolder1184.Invoke(normalPen, -0.003, 0.5);
						// The normal arrow is drawn the same way, from the adjusted normal and
						// with a separate pen.
						DrawArrow(scene, transform, SingletonHolder15.Call(SingletonHolder0243.Call(start, SelfHolder101.Call(VectorScaler.Call(normal, num), 5.0))), SingletonHolder15.Call(InstanceHolder0162.Call(start, VectorScaler.Call(normal, num))), null, CI.SceneDrw2D.Scene2D.CommonShape.Arrow, num / 3.0, normalPen, null);
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					InstanceHolder0615.Invoke(enumerator);
				}
			}
		}

		private static Member1DAttribute GetMember1DAttribute(IDRModel2D model, MemberPart2D part)
		{
			// Returns the attribute of the first Member1D group whose Members contains this part.
			// Membership is tested with the list's Contains.
			Model2DGroup model2DGroup = (from g in InstanceHolder059.Invoke(TokenHolder133.Invoke(model))
				where g is Member1D && ((Member)g).Members.Contains(part)
				select g).FirstOrDefault();
			if (model2DGroup == null)
			{
				return null;
			}
			return model2DGroup.GetAttribute<Member1DAttribute>();
		}

		private static Member1DAttribute GetMember1DAttribute(IDRModel2D model, int memberPartId)
		{
			// Resolves the part by id first. A missing part, or a part owned by no Member1D group,
			// yields null.
			MemberPart memberPart = (from m in MemberPartsHolder.Invoke(TokenHolder133.Invoke(model))
				where m.Id == memberPartId
				select m).FirstOrDefault();
			Model2DGroup model2DGroup = (memberPart != null) ? (from g in InstanceHolder059.Invoke(TokenHolder133.Invoke(model))
				where g is Member1D && ((Member)g).Members.Contains(memberPart)
				select g).FirstOrDefault() : null;
			if (model2DGroup == null)
			{
				return null;
			}
			return model2DGroup.GetAttribute<Member1DAttribute>();
		}
	}
}
