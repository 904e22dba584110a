/*
 * Declares a contract of two void operations, each taking a connection point to configure.
 */
using GALVENO.StructModel.Structure;




namespace SyneLin.Connections.Tools
{
    public interface IConnectionPointConfigurator
    {
        void SetBearingMemberInConnection(IConnectionPoint connectionPoint);
        void SetMemberTypeInConnection(IConnectionPoint connectionPoint);
    }
}
