using System;
using System.Linq.Expressions;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Models;
using PrideZa.PropertyGrid.Builder;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
	/// <summary>Rows of a shape's grid shown only for some values of the shape.</summary>
	internal static class CssConditionalVisibility
	{
		/// <summary>
		/// Hides the row while the condition on the shape holds. The grid edits the cross-section
		/// model, so the condition is asked again when the model's property named by
		/// <paramref name="dependsOn"/> (the shape, replaced on every edit) changes.
		/// </summary>
		public static PropertyBuilder<T, TProperty> MakeHiddenWhen<T, TProperty>(this PropertyBuilder<T, TProperty> builder, Func<T, bool> isHidden, Expression<Func<CssModel<T>, object>> dependsOn)
			where T : ICssShape
		{
			Expression body = dependsOn.Body is UnaryExpression convert ? convert.Operand : dependsOn.Body;
			builder.SetHiddenWhen(isHidden, body is MemberExpression member ? member.Member.Name : body.ToString());
			return builder;
		}
	}
}
