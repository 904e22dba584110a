using System;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Models.Connection
{
	/// <summary>
	/// One connection of a project as the report and the design views read it: its id and its data.
	/// </summary>
	public interface IConnectionDataModel
	{
		Guid Id { get; }

		ConnectionDataContract DataContract { get; }
	}
}
