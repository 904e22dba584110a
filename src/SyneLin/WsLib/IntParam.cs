using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
	/// <summary>An integer parameter (an id, a count ...) of a library item, stored serialized in a data record.</summary>
	[Serializable]
	[DataContract]
	public class IntParam
	{
		[DataMember]
		public int Value { get; set; }
	}
}
