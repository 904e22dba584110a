using SyneLin.OpenModel.Connection;

namespace PrideZa.OpenModelLink
{
	/// <summary>A weld between two parts of the connection, each by kind, original id and operation id.</summary>
	internal class WeldDescriptor
	{
		public WeldData Weld { get; set; }

		public AsObjectType FirstObjType { get; set; }

		public string FirstObjAsId { get; set; }

		public int FirstObjOperationId { get; set; }

		public AsObjectType SecondObjType { get; set; }

		public string SecondObjAsId { get; set; }

		public int SecondObjOperationId { get; set; }

		public bool WeldByMultiContourNotch { get; set; }
	}
}
