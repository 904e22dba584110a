using System;

namespace SyneLin.Connections
{
    /// <summary>
    /// Ids of the connection commands: the Guid attribute of each command class (the classes in SyneLin.Connections.Commands).
    /// </summary>
    public static class ConnectionCmdTypes
    {
        public static readonly Guid AddedMemberCommandGuid = new Guid("B068A170-134E-410B-ABD3-F352F7A7EABA");

        public static readonly Guid ConnectorGridCommandGuid = new Guid("484CA5B7-3B1D-47E0-AF63-B4D37A508A9D");

        public static readonly Guid CutPlateCommand2Guid = new Guid("AF234DBE-1FF0-492E-9B21-383C385A0567");

        public static readonly Guid GeneralPlateCommandGuid = new Guid("A7418C52-367A-4A88-91F6-D163335400AA");

        public static readonly Guid GeneralWeldCommand2Guid = new Guid("1EBC050E-3E26-429F-9FF3-12936B2CF1F6");

        public static readonly Guid NegativeVolumeCommandGuid = new Guid("953EB411-4423-4AD1-AD63-E14D742ECE0F");
    }
}
