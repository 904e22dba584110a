/*
 * Builds a ConDataContract from CustConnectionInput, either members only or the full custom
 * connection.
 */
using ConModeler.Data;
using SyneLin.ConnectionService.Model;

namespace PrideZa.ConnectionChecks.Service.CustomConnection
{
	public interface IConDataContractFactory
	{
		ConDataContract CreateOnlyMembers(CustConnectionInput param);
		ConDataContract CreateCustomConnection(CustConnectionInput param);
	}
}
