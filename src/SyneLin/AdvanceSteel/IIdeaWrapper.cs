/*
 * Defines contracts for building a connection model from ConnectionData: a builder holds a
 * settable factory, and the factory adds beams, plates, bolt grids, welds, concrete blocks and a
 * join.
 */
using SyneLin.OpenModel.Connection;

namespace SyneLin.AdvanceSteel
{
	public interface IConnectionBuilder
	{
		IFactory Factory { get; set; }
		void GenerateModel(ConnectionData conData);
	}

	public interface IFactory
	{
		void AddBeams(ConnectionData conData);
		void AddPlates(ConnectionData conData);
		void AddBoldGrids(ConnectionData conData);
		void AddWelds(ConnectionData conData);
		void AddConcreteBlocks(ConnectionData conData);
		void AddJoin();
	}
}
