using System;
using SyneLin.Connections.Commands;

namespace SyneLin.Connections
{
    /// <summary>
    /// Ids of the connection commands: the Guid attribute of each command class.
    /// </summary>
    public static class ConnectionCmdTypes
    {
        public static readonly Guid AddedMemberCommandGuid = typeof(AddedMemberCommand).GUID;

        public static readonly Guid ConnectorGridCommandGuid = typeof(ConnectorGridCommand).GUID;

        public static readonly Guid CutPlateCommand2Guid = typeof(CutPlateCommand2).GUID;

        public static readonly Guid GeneralPlateCommandGuid = typeof(GeneralPlateCommand).GUID;

        public static readonly Guid GeneralWeldCommand2Guid = typeof(GeneralWeldCommand2).GUID;

        public static readonly Guid NegativeVolumeCommandGuid = typeof(NegativeVolumeCommand).GUID;
    }
}
