/*
 * One of three failing input checks that differ only by type and all format the same dog-bone-arc
 * symmetry message with ItemName.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    internal class GeometryBeamFlangeRbsCutOutUnsymmetricDogBoneArcForC : PrequalifiedConnectionInputCheck
    {
        public override string Description => string.Format(Resources.DogBoneArcOperation0OnFlangeShallBeSymmetrical, ItemName);
    }
}
