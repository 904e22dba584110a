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
	}
}
