/*
 * Contract for generating a model from connection data through a settable factory.
 */
using SyneLin.OpenModel.Connection;

namespace SyneLin.AdvanceSteel
{
    public interface IConnectionBuilder
    {
        IFactory Factory { get; set; }

        void GenerateModel(ConnectionData conData);
    }
}
