using System;
using System.Xml;

namespace CI.BasicTypes
{
	/// <summary>
	/// Reads objects of a data contract type from XML through the framework's data contract
	/// serializer.
	/// </summary>
	public class DataContractSerializer
	{
		private readonly System.Runtime.Serialization.DataContractSerializer serializer;

		public DataContractSerializer(Type type)
		{
			serializer = new System.Runtime.Serialization.DataContractSerializer(type);
		}

		public object ReadObject(XmlReader reader)
		{
			return serializer.ReadObject(reader);
		}
	}
}
