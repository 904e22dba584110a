using SyneLin.OpenModel.Connection;

namespace SyneLin.AdvanceSteel
{
    /// <summary>
    /// Adds each kind of connection element to the model; AddJoin takes no data and builds the
    /// joint.
    /// </summary>
    public interface IFactory
    {
        void AddBeams(ConnectionData conData);

        void AddPlates(ConnectionData conData);

        void AddBoldGrids(ConnectionData conData);

        void AddWelds(ConnectionData conData);

        void AddConcreteBlocks(ConnectionData conData);

        void AddJoin();

        // The steps ConnectionBuilder.GenerateModel runs, in that order.
        void CreateProject(ConnectionData conData);

        void CreateMessages(ConnectionData conData);

        void CreateMembers(ConnectionData conData);

        void CreateSupports(ConnectionData conData);

        void CreateParametricFolder(ConnectionData conData);

        void RunScriptSync();
    }
}
