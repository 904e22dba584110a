using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The AISC part of a connection header: the American subcode (edition of AISC 360 and design
	/// method, LRFD or ASD) the connection is checked to.
	/// </summary>
	public class ConnectionHeaderDataAISC
	{
		public ConnectionHeaderDataAISC(AmericanSubcode designSubcode)
		{
			DesignSubcode = designSubcode;
		}

		public AmericanSubcode DesignSubcode { get; }
	}
}
