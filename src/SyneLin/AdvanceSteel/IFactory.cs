/*
 * Declares factory steps that each add one kind of connection element from the connection data;
 * AddJoin alone takes no data.
 */
using SyneLin.OpenModel.Connection;

namespace SyneLin.AdvanceSteel
{
    public partial interface IFactory
    {
        void AddBeams(ConnectionData conData);

        void AddPlates(ConnectionData conData);

        void AddBoldGrids(ConnectionData conData);

        void AddWelds(ConnectionData conData);

        void AddConcreteBlocks(ConnectionData conData);

        void AddJoin();
    }
}
