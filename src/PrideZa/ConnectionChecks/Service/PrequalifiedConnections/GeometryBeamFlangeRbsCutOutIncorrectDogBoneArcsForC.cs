/*
 * One of three failing input checks that differ only by type and all format the same
 * incorrect-dog-bone-arc-count message with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class GeometryBeamFlangeRbsCutOutIncorrectDogBoneArcsForC : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources.IncorrectNumberOfDogBoneArcsOn0, ItemName);
    }
}
