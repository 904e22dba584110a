using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace PrideZa.SMember
{
	/// <summary>The connection commands of one design member, keyed by their priority.</summary>
	public class ConnectionPropData
	{
		public IDictionary<int, ConnectionCmdData> Connections { get; set; }
	}
}
