using System;
using PrideZa.ConnectionChecks.Models;
using PrideZa.Models.Connection;

namespace PrideZa.ConnectionChecks.Service
{
	/// <summary>
	/// Builds the data model of one connection of a project.
	/// </summary>
	public interface IConnectionDataModelService
	{
		IConnectionDataModel CreateConnectionDataModel(Guid connectionId, IIdeaProjectModel ideaProjectModel);

		/// <summary>The connection from its stored data, with the project storage holding its files.</summary>
		IConnectionDataModel CreateConnectionDataModel(Guid connectionId, ConModeler.ConnectionPlugIn.ConnectionDataContract connectionData, PrideZa.Public.IBlobStorage projectStorage);

		/// <summary>Connection <paramref name="connectionId"/> of the project data, with the project storage holding its files.</summary>
		IConnectionDataModel CreateConnectionDataModel(Guid connectionId, ConModeler.Data.ConDataContract projectData, PrideZa.Public.IBlobStorage projectStorage);
	}
}
