/*
 * Turns a 2D section shape into a list of stress-point fibres tagged with a component id. It tests
 * the shape's runtime type and hands the shape to a type-specific overload of
 * CreateFibresForSimpleShape or CreateFibersForShape in this partial class. The static type of
 * each cast decides which overload runs.
 */
namespace SyneLin.WsLibCssService.Gcss.Service
{
	using System.Collections.Generic;
	using CI.Geometry2D;
	using CI.Geometry2D.Shapes.Steel;
	using SyneLin.GcssModeler;

	/// <summary>
	/// Constructor for different fibres.
	/// </summary>
	public partial class GcssFibresFactory
	{
		/// <summary>
		/// This method based on the <paramref name="shape"/> parameter creates a list of fibres.
		/// </summary>
		/// <param name="shape">Shape of concrete part.</param>
		/// <param name="associatedComponentId">Id of concrete part.</param>
		/// <returns>Collection of fibres for the given shape.</returns>
		public static List<StressPointDataItem> CreateFibresForSimpleShape(IRegion2D shape, int associatedComponentId)
		{
			// A null shape yields an empty list rather than null, so callers can iterate the
			// result without a check.
			if (shape == null)
			{
				return new List<StressPointDataItem>();
			}

			// Type tests run top to bottom and the first match wins, so a shape that matches more
			// than one test goes to the earlier branch.
			if (shape is CssSteelShapeIrec)
			{
				// I-shape

				return CreateFibresForSimpleShape(shape as CssSteelShapeIrec, associatedComponentId);
			}

			if (shape is CssSteelChannel)
			{
				return CreateFibresForSimpleShape(shape as CssSteelChannel, associatedComponentId);
			}

			if (shape is CssSteelRectangularHollow)
			{
				return CreateFibersForShape(shape as CssSteelRectangularHollow, associatedComponentId);
			}

			if (shape is CssSteelCircularHollow)
			{
				return CreateFibersForShape(shape as CssSteelCircularHollow, associatedComponentId);
			}

			if (shape is CssSteelAngle)
			{
				return CreateFibersForShape(shape as CssSteelAngle, associatedComponentId);
			}

			if (shape is Rectangle2D)
			{
				return CreateFibersForShape(shape as Rectangle2D, associatedComponentId);
			}

			if (shape is CssSteelShapeTrec)
			{
				return CreateFibersForShape(shape as CssSteelShapeTrec, associatedComponentId);
			}

			if (shape is ShapeI)
			{
				// I-shape

				return CreateFibersForShape(shape as ShapeI, associatedComponentId);
			}

			if (shape is ShapeL)
			{
				return CreateFibresForSimpleShape(shape as ShapeL, associatedComponentId);
			}

			if (shape is ShapeLl)
			{
				return CreateFibresForSimpleShape(shape as ShapeLl, associatedComponentId);
			}

			if (shape is ShapeO)
			{
				return CreateFibersForShape(shape as ShapeO, associatedComponentId);
			}

			// These shape kinds have no dedicated overload here; casting to Region2D sends them
			// all to the general Region2D overload.
			if (shape is ShapeS ||
				shape is ShapeT ||
				shape is ShapeT1 ||
				shape is ShapeT2 ||
				shape is ShapeTAssym ||
				shape is ShapeTAssymRev ||
				shape is ShapeTChamfer1 ||
				shape is ShapeTChamfer2 ||
				shape is ShapeTrev ||
				shape is ShapeTrev1 ||
				shape is ShapeTrev2 ||
				shape is ShapeTT ||
				shape is ShapeTT1 ||
				shape is ShapeU ||
				shape is ShapeT)
			{
				return CreateFibersForShape(shape as Region2D, associatedComponentId);
			}

			if (shape is Trapezoid1 || 
				shape is Trapezoid3 ||
				shape is ShapeOctagon)
			{
				return CreateFibersForShape(shape as Region2D, associatedComponentId);
			}

			// Any other shape type returns null, unlike the empty list for a null shape, so a
			// caller can tell an unsupported shape from a missing one.
			return null;
		}
	}
}
