/*
 * Partial interface for an anchor grid that is at once a fastener grid, a contact and a connection
 * part. It adds anchor type and size, the base plate, concrete block and base plate contact it
 * relates to, and shear transfer given by a method or by a shear iron. The alias fixes AnchorType
 * to SyneLin.Connections.Data.AnchorType.
 */
namespace SyneLin.Connections.Model
{
    using SyneLin.Connections.Data;
    using SyneLin.OpenModel.Parameters;
    using AnchorType = SyneLin.Connections.Data.AnchorType;

    public partial interface IAnchorGrid : IFastenerGrid, IContact, IConnectionPart
    {
        AnchorType AnchorTypeData { get; set; }

        double AnchorTypeDataSize { get; set; }

        IPlate BasePlate { get; set; }

        IConcreteBlock ConcreteBlock { get; set; }

        IBasePlateContact BasePlateContact { get; set; }

        ShearForceTransferMethods ShearForceTransfer { get; set; }

        IShearIron ShearIron { get; set; }
    }
}
