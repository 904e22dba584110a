/*
 * Data contract carrying an array of stress point items for serialization.
 */
using System.Runtime.Serialization;
using SyneLin.GcssModeler;


namespace SyneLin.WsLibCssService.Gcss.DataContract
{
	[DataContract]
	public class GcssFibresMessenger
	{
		[DataMember]
		public StressPointDataItem[] Content { get; set; }
	}
}
