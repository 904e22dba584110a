namespace CI.Contracts.SyneLin.WsModel
{
	/// <summary>A material record of the working set sent to the cross-section library editor: its kind and the unique id string of its library (MPRL) entry, by which the library lookup matches it.</summary>
	public class MaterialData : global::SyneLin.Common.WsDataRecord
	{
		public global::SyneLin.WsLibCssService.MaterialType MaterialType { get; set; }

		public string UniqueIDString { get; set; }
	}
}
