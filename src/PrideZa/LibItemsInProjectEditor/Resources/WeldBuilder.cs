/*
 * Adds one weld property to a CssModel<T> property grid by combining two values: the weld stored
 * in the shape and a material id held in one slot of the model's Materials. When the property is
 * read, both are packed into a WeldModel. When it is written, the material id goes back into that
 * slot and the caller's setter builds an updated shape. Two switch converters map between WeldType
 * and WeldTypeCode in both directions for the same ten values.
 */
using SyneLin.Connections.Data;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Models;
using PrideZa.LibItemsInProjectEditor.Models;
using PrideZa.PropertyGrid.Builder;
using System;

namespace PrideZa.LibItemsInProjectEditor.Resources;
internal static class WeldBuilder
{
    public static PropertyConfiguration<CssModel<T>> AddWeld<T>(
            this PGBuilder<CssModel<T>> builder,
            int materialSlot,
            Func<T, Weld> getter,
            Func<T, Weld, T> setter
    ) where T : ICssShape
    {
        // The property key is the shape type name plus "weld" and the slot number. For example,
        // ShapeSteelT with slot 1 gives "ShapeSteelTweld1". materialSlot must be a valid index
        // into Materials for both the getter and the setter.
        return builder
               .AddProperty(typeof(T).Name + $"weld{materialSlot}", x =>
                   Convert(getter(x.Shape), x.Materials[materialSlot]))
               .WithGroup(SharedCssModelResource.WeldsGroup)
               .WithSetter((x, value) =>
               {
                   // The cast throws if the grid passes any value that is not a WeldModel.
                   var weldModel = (WeldModel)value;
                   x.Materials[materialSlot] = weldModel.MaterialId;
                   // The caller's setter returns the shape to store, so its result is assigned
                   // back to x.Shape; the material slot is already updated by this point.
                   x.Shape = setter(x.Shape, new Weld(Convert(weldModel.WeldType), weldModel.Size));
                   return x;
               });
    }
    private static WeldModel Convert(Weld weld, int materialId)
    {
        return new WeldModel()
        {
            MaterialId = materialId,
            Size = weld.Size,
            WeldType = Convert(weld.Type),
        };
    }

    /// <summary>
    /// Any WeldType outside the ten listed values throws NotImplementedException, so reading that
    /// weld fails.
    /// </summary>
    private static WeldTypeCode Convert(WeldType type) => type switch
    {
        WeldType.ButtFullPenetration => WeldTypeCode.ButtFullPenetration,
        WeldType.ButtPartialPenetration => WeldTypeCode.ButtPartialPenetration,
        WeldType.SingleFillet => WeldTypeCode.SingleFillet,
        WeldType.DoubleFillet => WeldTypeCode.DoubleFillet,
        WeldType.PlugSlotWeld => WeldTypeCode.PlugSlotWeld,
        WeldType.ButtWeldWithBackingStrip => WeldTypeCode.ButtWeldWithBackingStrip,
        WeldType.FilletWithBackingStrip => WeldTypeCode.FilletWithBackingStrip,
        WeldType.FilletPartialPenetration => WeldTypeCode.FilletPartialPenetration,
        WeldType.FilletFullPenetration => WeldTypeCode.FilletFullPenetration,
        WeldType.FilletClosedAtBothEnds => WeldTypeCode.FilletClosedAtBothEnds,
        _ => throw new NotImplementedException()
    };

    /// <summary>
    /// This is the inverse of the mapping above, and unlisted codes throw NotImplementedException
    /// the same way.
    /// </summary>
    private static WeldType Convert(WeldTypeCode type) => type switch
    {
        WeldTypeCode.ButtFullPenetration => WeldType.ButtFullPenetration,
        WeldTypeCode.ButtPartialPenetration => WeldType.ButtPartialPenetration,
        WeldTypeCode.SingleFillet => WeldType.SingleFillet,
        WeldTypeCode.DoubleFillet => WeldType.DoubleFillet,
        WeldTypeCode.PlugSlotWeld => WeldType.PlugSlotWeld,
        WeldTypeCode.ButtWeldWithBackingStrip => WeldType.ButtWeldWithBackingStrip,
        WeldTypeCode.FilletWithBackingStrip => WeldType.FilletWithBackingStrip,
        WeldTypeCode.FilletPartialPenetration => WeldType.FilletPartialPenetration,
        WeldTypeCode.FilletFullPenetration => WeldType.FilletFullPenetration,
        WeldTypeCode.FilletClosedAtBothEnds => WeldType.FilletClosedAtBothEnds,
        _ => throw new NotImplementedException()
    };
}
