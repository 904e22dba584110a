/*
 * Defines four shared property-grid groups as static instances and registers them with the
 * builder, each with a position and a localized display name. Shape resources and the weld builder
 * pass these same Group objects to WithGroup, so their properties refer to the groups registered
 * here.
 */
using PrideZa.LibItemsInProjectEditor.PropertyGridView;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Creator;
using PrideZa.PropertyGrid.Toolkit.Validators;

namespace PrideZa.LibItemsInProjectEditor.Resources;

public class SharedCssModelResource : IPropertyGridResource
{
    /// <summary>
    /// Each group is keyed by its own string id.
    /// </summary>
    public static Group GeneralGroup { get; } = new Group("cssmodel_general", null);
    public static Group GeometryGroup { get; } = new Group("cssmodel_geometry", null);
    public static Group MaterialGroup { get; } = new Group("cssmodel_material", null);
    public static Group WeldsGroup { get; } = new Group("cssmodel_welds", null);

    public void Setup(PGBuilder builder, IPropertyGridRepository repository)
    {
        // Positions 0 to 3 give the display order: General, Geometry, Material, then Welds.
        builder
            .AddGroup(GeneralGroup)
            .WithPosition(0)
            .WithName(() => SyneLin.WsLibCssService.Properties.Resources.General);
        builder
                    .AddGroup(GeometryGroup)
                    .WithPosition(1)
                    .WithName(() => SyneLin.WsLibCssService.Properties.Resources.Geometry);
        builder
                    .AddGroup(MaterialGroup)
                    .WithPosition(2)
                    .WithName(() => SyneLin.WsLibCssService.Properties.Resources.Material);
        builder
                    .AddGroup(WeldsGroup)
                    .WithPosition(3)
                    .WithName(() => SyneLin.WsLibCssService.Properties.Resources.Welds);
    }
}
