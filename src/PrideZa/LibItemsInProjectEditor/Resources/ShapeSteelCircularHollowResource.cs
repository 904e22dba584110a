/*
 * Sets up the property-grid rows of a circular hollow steel section so that diameter and thickness
 * limit each other. The diameter's lower bound comes from the current thickness, and the
 * thickness's upper bound comes from the current diameter, both keeping a MinDiameter margin. The
 * bound functions reach the shape through ICssModel.ShapeObj and throw InvalidCastException if
 * either cast fails.
 */
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;
using PrideZa.PropertyGrid.Toolkit.Validators;
using System;

namespace PrideZa.LibItemsInProjectEditor.Resources;

using Resources = SyneLin.WsLibCssService.Properties.Resources;

internal class ShapeSteelCircularHollowResource : ICssShapeResource<ShapeSteelCircularHollow>
{
	/// <summary>
	/// Margin in the same units as Diameter and Thickness, used in both bound formulas.
	/// </summary>
	private const double MinDiameter = 0.005;

	public void Setup(PGBuilder<ShapeSteelCircularHollow> builder)
	{
		// Shared by both message lambdas: dividing a bound by Koef gives it in the display unit
		// named by ShortCut.
		var unitType = new UnitData() { Type = TypeUnit.Length };
		builder
			.AddProperty(x => x.Diameter)
			.ShouldBeHigherThan(
				GetDiameterLowerBound,
				(e, v) => string.Format(Resources.ValueGreaterThan, e, $"{v / unitType.Koef} {unitType.ShortCut}"))
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.Diameter)
			.WithTooltip(() => Resources.Height)
			.WithUnit(TypeUnit.Length)
			.WithTestCssSteelDimensions();
		builder
			.AddProperty(x => x.Thickness)
			.ShouldBeLowerThan(
				GetThicknessUpperBound,
				(e, v) =>
				{
					var value = v / unitType.Koef;
					return string.Format(Resources.MaximumAllowable, Resources.Thickness, value, unitType.ShortCut);
				})
			.WithGroup(SharedCssModelResource.GeometryGroup)
			.WithName(() => Resources.Thickness)
			.WithTooltip(() => Resources.Thickness)
			.WithUnit(TypeUnit.Length)
			.WithTestCssSteelDimensions();
	}

	private static double GetDiameterLowerBound(object model)
	{
		if (model is PrideZa.CssShapes.Models.ICssModel cssModel && cssModel.ShapeObj is ShapeSteelCircularHollow circularShape)
		{
			// Example: Thickness 0.01 gives (0.01 + 0.005) * 2 = 0.03.
			return (circularShape.Thickness + MinDiameter) * 2;
		}

		throw GetException(model);
	}

	private static double GetThicknessUpperBound(object model)
	{
		if (model is PrideZa.CssShapes.Models.ICssModel cssModel && cssModel.ShapeObj is ShapeSteelCircularHollow circularShape)
		{
			// Example: Diameter 0.1 gives 0.1 / 2 - 0.005 = 0.045.
			return circularShape.Diameter / 2 - MinDiameter;
		}

		throw GetException(model);
	}

	/// <summary>
	/// Builds the exception but does not throw it; its message names whichever cast failed, the
	/// model or its ShapeObj.
	/// </summary>
	private static InvalidCastException GetException(object model)
	{
		if (model is not PrideZa.CssShapes.Models.ICssModel cssModel)
		{
			return new InvalidCastException($"Model '{model}' could not be cast as {nameof(PrideZa.CssShapes.Models.ICssModel)}");
		}

		return new InvalidCastException($"ShapeObj '{cssModel.ShapeObj}' could not be cast as {nameof(ShapeSteelCircularHollow)}");
	}
}
