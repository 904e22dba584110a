using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// One line of the connection's check summary: which check it sums up, its governing value and
	/// limit, and how its message is worded.
	/// </summary>
	[DataContract]
	public class SummaryCheckResData : BaseCheckResData
	{
		/// <summary>
		/// The check or notice a summary line stands for.
		/// </summary>
		public enum Context
		{
			Ok,
			Info,
			Warning,
			Error,
			Verification,
			Plate,
			PlateDeformation,
			Bolt,
			BoltTimber,
			CrtBlock,
			Buckling,
			TotResultShear,
			TotResultTensile,
			AllowedTensionDisplay,
			AllowedCompressionDisplay,
			AllowedShearDisplay,
			AllowedBendingDisplay,
			AnchorageNotCalculated,
			ComponentCanNotBeChecked,
			ExternalCheckProvider,
		}

		/// <summary>
		/// How the value of a summary line is stated.
		/// </summary>
		public enum MessageContext
		{
			CheckValue,
			Checked,
			NotCalculated,
			Singularity,
			Strain,
			Buckling,
		}

		[DataMember]
		public Context CheckContext { get; set; }

		[DataMember]
		public MessageContext MsgContext { get; set; }

		[DataMember]
		public double CheckValue { get; set; }

		[DataMember]
		public double Limit { get; set; }

		[DataMember]
		public string TxtMessage { get; set; }

		/// <summary>
		/// The line's message as worded when the check ran (the text the wrapper shows too);
		/// <paramref name="cultureInfo"/> adds nothing to it.
		/// </summary>
		public string UnityCheckMessage(System.Globalization.CultureInfo cultureInfo) => TxtMessage;
	}
}
