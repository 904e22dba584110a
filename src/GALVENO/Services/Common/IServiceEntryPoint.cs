using System;
using System.Threading;
using CI.DataModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// Entry point of a service loaded by the application: builds the service's model from the
	/// input it is handed.
	/// </summary>
	public interface IServiceEntryPoint
	{
		IModel CreateModel(object serviceInputParam, Action<double, string> progress = null, CancellationTokenSource cancellationTokenSrc = null, object data = null);
	}
}
