using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Base of the detail design check results: the design code the result was evaluated for, the
	/// checked item's name and the check value with its limit (passed when the value is at or
	/// below the limit). The derived results copy the base fields first, then their own.
	/// </summary>
	[DataContract]
	public class BaseCheckResData
	{
		public BaseCheckResData() { }

		public BaseCheckResData(CodeType code)
		{
			this.DesignCode = code;
		}

		[DataMember]
		public CodeType DesignCode { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public double CheckValue { get; set; }

		[DataMember]
		public double LimitCheckValue { get; set; }

		public static void Copy(BaseCheckResData from, BaseCheckResData to)
		{
			to.DesignCode = from.DesignCode;
			to.Name = from.Name;
			to.CheckValue = from.CheckValue;
			to.LimitCheckValue = from.LimitCheckValue;
		}
	}
}
