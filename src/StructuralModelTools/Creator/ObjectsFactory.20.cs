/*
 * Validation and conversion helpers for the object factory that turns open-model objects into
 * structural-model objects. Each CheckData method first requires both objects to be of the
 * expected types and returns false otherwise. When they match, it records range or content
 * problems in the shared OpenMessages and returns true, or, for a 3D region, may rewrite the
 * structural region's border and holes. The welding editors copy a user-set yield strength onto
 * the structural material. AddOrReplaceObjectSM inserts or overwrites entries by id.
 */
using ClipperLib;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Material;
using GALVENO.StructModel;
using GALVENO.StructModel.GlobalSettings;
using GALVENO.StructModel.GlobalSettings.ModelLimits;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.MprlManager;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using PrideZa.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Returns false only on a type mismatch. Otherwise every problem becomes a message and the
		/// method still returns true, so callers cannot treat the result as pass or fail.
		/// </summary>
		private bool CheckDataTemperatureLoadOnLine(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages)
		{
			GALVENO.StructModel.Loading.TemperatureLoadOnLine temperatureLoadOnLine = smObj as GALVENO.StructModel.Loading.TemperatureLoadOnLine;
			if (temperatureLoadOnLine == null)
			{
				return false;
			}
            
            if (!(openObj is SyneLin.OpenModel.Loading.TemperatureLoadOnLine temperatureLoadOnLine2))
            {
                return false;
            }

			// The boolean from CheckValueLimit is ignored, because it only reports. Top and bottom
			// temperatures share the 1 to 100000 range with a 0.1 tolerance.
			CheckValueLimit(temperatureLoadOnLine.TopTemp, 1.0, 100000.0, 0.1, temperatureLoadOnLine2, messages, ModelLimits.TEMPERATURE_PROPERTYNAME, MessageNumber.TEMPERATURE_RANGE_MINMAX, MessageList.TEMPERATURE_RANGE_MINMAX);
			CheckValueLimit(temperatureLoadOnLine.BottomTemp, 1.0, 100000.0, 0.1, temperatureLoadOnLine2, messages, ModelLimits.TEMPERATURE_PROPERTYNAME, MessageNumber.TEMPERATURE_RANGE_MINMAX, MessageList.TEMPERATURE_RANGE_MINMAX);
			// The Inte values are proportions, so they are checked against 0 to 1 with a much
			// tighter tolerance.
			CheckValueLimit(temperatureLoadOnLine.TopInte, 0.0, 1.0, 1E-08, temperatureLoadOnLine2, messages, ModelLimits.PROPORTIONAL_DIMENSION_PROPERTYNAME, MessageNumber.PROPORTIONAL_DIMENSION_OUT_OF_RANGE, MessageList.PROPORTIONAL_DIMENSION_OUT_OF_RANGE);
			CheckValueLimit(temperatureLoadOnLine.BottomInte, 0.0, 1.0, 1E-08, temperatureLoadOnLine2, messages, ModelLimits.PROPORTIONAL_DIMENSION_PROPERTYNAME, MessageNumber.PROPORTIONAL_DIMENSION_OUT_OF_RANGE, MessageList.PROPORTIONAL_DIMENSION_OUT_OF_RANGE);
			IPolygon2D areaHeight = temperatureLoadOnLine.AreaHeight;
			// A null or vertex-less AreaHeight is reported as an empty property in the else
			// branch.
			if (areaHeight != null && areaHeight.Count() > 0)
			{
				bool flag = false;
				double num = double.MaxValue;
				double num2 = double.MinValue;
				// One pass records whether any vertex X goes back from the previous one and tracks
				// the minimum and maximum Y. For example, X values 0, 0.5, 0.3 give a step of
				// -0.2, which sets the flag once.
				for (int i = 0; i < temperatureLoadOnLine.AreaHeight.Count(); i++)
				{
					if (i > 0)
					{
						double num3 = temperatureLoadOnLine.AreaHeight.VertexAt(i).X - temperatureLoadOnLine.AreaHeight.VertexAt(i - 1).X;
						if (!flag && MathUtils.TolLess(num3, 0.0, 1E-08))
						{
							flag = true;
						}
					}
					num = Math.Min(num, temperatureLoadOnLine.AreaHeight.VertexAt(i).Y);
					num2 = Math.Max(num2, temperatureLoadOnLine.AreaHeight.VertexAt(i).Y);
				}
				if (flag)
				{
					messages.Add(MessageList.GetMessage(MessageNumber.X_COORDINATES_OF_VERTICES_IGNORED, (OpenObject)openObj, MessageProperty.NEGATIVE_NUMBER_OF_MEMBER_PARTS_STR, string.Empty, null));
				}
				// The Y values are checked against 273 to 2000 and reported with the
				// temperature-range message. A single vertex with Y 2100 is enough to trigger it.
				if (MathUtils.TolGreater(num2, 2000.0, 1E-10) || MathUtils.TolLess(num, 273.0, 1E-10))
				{
					messages.Add(MessageList.GetMessage(MessageNumber.TEMPERATURE_RANGE_MINMAX, (OpenObject)openObj, MessageProperty.NEGATIVE_NUMBER_OF_MEMBER_PARTS_STR, null, null));
				}
			}
			else
			{
				messages.Add(MessageList.GetMessage(MessageNumber.PROPERTY_IS_EMPTY, (OpenObject)openObj, MessageProperty.NEGATIVE_NUMBER_OF_MEMBER_PARTS_STR, string.Empty, null));
			}
			return true;
		}

		/// <summary>
		/// The region changes only when the border has segments and there is at least one hole.
		/// Holes that touch or cross the border can be merged into the outline.
		/// </summary>
		private bool CheckDataRegion3D(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages)
		{
			IRegion3D region3D = smObj as IRegion3D;
			if (region3D == null)
			{
				return false;
			}
			if (!(openObj is SyneLin.OpenModel.Geometry3D.Region3D))
			{
				return false;
			}

            if (region3D.Border != null && region3D.Border.Segments?.Any() == true && region3D.Holes?.Any() == true)
			{
				// Transformations run on a copy, so the structural region is touched only at the
				// end.
				CI.Geometry3D.Region3D regionCopy = new CI.Geometry3D.Region3D(region3D);
				// The local system is moved to the first border point, so that border and holes
				// share one 2D plane.
				IMatrix44 matrix = regionCopy.LCS.WithOrigin(regionCopy.Border.GetSegmentAt(0).StartPoint);
				IPolyLine2D polyline = matrix.To2D(regionCopy.Border);
				ClipperController clipperController = new ClipperController(5.0, 1E+08, false);
				bool flag = false;
				List<int> list = new List<int>();
				// Holes are visited from the last index down, so the queued indices are in
				// descending order. Removing them in that order keeps the lower indices valid.
				for (int num = regionCopy.HolesCount - 1; num >= 0; num--)
				{
          IPolyLine3D polyLine3D = regionCopy.GetHoleAt(num);
          IPolyLine2D polyLine2D = matrix.To2D(polyLine3D);
          // Each hole is offset slightly. If the offset yields exactly one polyline, that polyline
          // replaces the hole, and otherwise the original is kept.
          IPolyLine2D[] array = new ClipperController(5.0, 1E+08, false).OffsetPolyLine(polyLine2D, 0.0001, JoinType.jtMiter, EndType.etClosedPolygon, 0.0, false, 5.0).ToArray();
          if (array.Length == 1)
          {
            polyLine2D = array[0];
          }

          clipperController.Clear();
          clipperController.AddPolyLine(polyline, PolyType.ptClip);
          clipperController.AddPolyLine(polyLine2D, PolyType.ptSubject);
          // If the default clipper operation of hole against border gives nothing, the hole index
          // is queued for removal.
          if (!clipperController.Execute().Any())
          {
            list.Add(num);
          }

          // A hole that intersects the border is XORed with it. If the result is one region
          // without openings, that region becomes the new border for all later holes, and the hole
          // is queued.
          if (clipperController.Intersect().Any())
          {
            clipperController.Clear();
            clipperController.AddPolyLine(polyline, PolyType.ptSubject);
            clipperController.AddPolyLine(polyLine2D, PolyType.ptClip);
            IRegion2D[] array2 = clipperController.Xor().ToArray();
            if (array2.Length == 1 && array2[0].Openings?.Count == 0)
            {
              polyline = array2[0].Outline;
              flag = true;
              list.Add(num);
            }
          }
        }
				// The border is written back only when a hole was merged. Queued removals from the
				// empty-result case also happen only then.
				if (flag)
				{
					IPolyLine3D polyLine3D2 = polyline.To3D();
					matrix.TransformToGCS(polyLine3D2);
					region3D.Border = polyLine3D2;
					foreach (int item in list)
					{
						region3D.RemoveHoleAt(item);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Always returns true. A message is added when MathUtils finds the value below minVal or
		/// above maxVal within the given tolerance.
		/// </summary>
		private static bool CheckValueLimit(double value, double minVal, double maxVal, double tolerance, OpenObject openObj, OpenMessages messages, string propertyName, MessageNumber messageNumber, string description)
		{
			bool num = MathUtils.TolLess(value, minVal, tolerance);
			bool flag = MathUtils.TolGreater(value, maxVal, tolerance);
			if (num || flag)
			{
				messages.Add(MessageList.GetMessage(messageNumber, openObj, propertyName, description, null));
			}
			return true;
		}

		/// <summary>
		/// The open-model yield strength overrides the material only when the object is not loaded
		/// from the library, and then the same material instance is returned. In every other case
		/// smObj comes back unchanged.
		/// </summary>
		private object MatWeldingEditorAISC(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			IWeldingMaterial weldingMaterial = smObj as IWeldingMaterial;
			if (weldingMaterial != null)
			{
				MatWeldingAISC matWeldingAISC = openObj as MatWeldingAISC;
				if (matWeldingAISC != null && !matWeldingAISC.LoadFromLibrary)
				{
					weldingMaterial.SetFy(matWeldingAISC.Fy_used);
					return weldingMaterial;
				}
			}
			return smObj;
		}

		/// <summary>
		/// Same as the AISC editor, for the CISC type.
		/// </summary>
		private object MatWeldingEditorCISC(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			IWeldingMaterial weldingMaterial = smObj as IWeldingMaterial;
			if (weldingMaterial != null)
			{
				MatWeldingCISC matWeldingCISC = openObj as MatWeldingCISC;
        if (matWeldingCISC != null && !matWeldingCISC.LoadFromLibrary)
				{
					weldingMaterial.SetFy(matWeldingCISC.Fy_used);
					return weldingMaterial;
				}
			}
			return smObj;
		}

		/// <summary>
		/// Same as the AISC editor, for the HKG type.
		/// </summary>
		private object MatWeldingEditorHKG(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			IWeldingMaterial weldingMaterial = smObj as IWeldingMaterial;
			if (weldingMaterial != null)
			{
				MatWeldingHKG matWeldingHKG = openObj as MatWeldingHKG;
				if (matWeldingHKG != null && !matWeldingHKG.LoadFromLibrary)
				{
					weldingMaterial.SetFy(matWeldingHKG.Fy_used);
					return weldingMaterial;
				}
			}
			return smObj;
		}

		/// <summary>
		/// Same as the AISC editor, for the RUS type.
		/// </summary>
		private object MatWeldingEditorRUS(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			IWeldingMaterial weldingMaterial = smObj as IWeldingMaterial;
			if (weldingMaterial != null)
			{
				MatWeldingRUS matWeldingRUS = openObj as MatWeldingRUS;
				if (matWeldingRUS != null && !matWeldingRUS.LoadFromLibrary)
				{
					weldingMaterial.SetFy(matWeldingRUS.Fy_used);
					return weldingMaterial;
				}
			}
			return smObj;
		}

		public static class AddOrReplaceObjectSM<T>
		{
			/// <summary>
			/// Inserts a new key, or overwrites the value for an existing key.
			/// </summary>
			public static void AddOrReplaceObject(IDictionary<int, T> container, int id, T cp)
			{
				if (!container.ContainsKey(id))
				{
					container.Add(id, cp);
				}
				else
				{
					container[id] = cp;
				}
			}

			public static void AddOrReplaceObject(IList<T> container, int id, T cp)
			{
				// Items are matched by Id. Items that are not IModelItem never match.
				T val = container.FirstOrDefault((T c) => (c as IModelItem)?.Id == id);
				// With no match, the new item is appended to the end.
				if (val == null)
				{
					container.Add(cp);
					return;
				}
				// IndexOf finds the position of the matched item, and the new item replaces it in
				// place, so list order is kept.
				int index = container.IndexOf(val);
				container[index] = cp;
			}
		}
	}
}
