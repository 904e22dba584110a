/*
 * Defines a disposable connection project that can be created or opened, looked up by int or Guid
 * connection id or listed whole, have its cache cleared, and exchange its whole-project
 * ConDataContract.
 */
using ConModeler.Data;
using SyneLin.OpenModel.Connection;
using System;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
	public interface IConnectionProject : IDisposable
	{
		void New();

		void Open();

		void OpenAndUpdate();

		void Close();

		ConProjectInfo GetProjectInfo();

		IConnectionInProject GetConnection(int connectionId);

		IConnectionInProject GetConnection(Guid connectionId);

		IEnumerable<IConnectionInProject> GetAllConnections();
		void ClearCache();

		void SetDataContract(ConDataContract data);

		ConDataContract UpdateProjectData(IConnectionInProject connectionInProject);

	}
}
