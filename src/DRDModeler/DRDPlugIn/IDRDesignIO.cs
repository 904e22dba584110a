using System;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Reads and commits the DRDesign data identified by DRDesignID.
	/// </summary>
	public interface IDRDesignIO
	{
        Guid DRDesignID { get; }

		/// <summary>
		/// Is a data be changed?
		/// </summary>
        bool IsChanged { get; }

		/// <summary>
		/// Read a DRDesign data
		/// </summary>
		/// <returns>object -> The DRDesign data</returns>
        DRDDataContract ReadData();

		/// <summary>
		/// Commit DRDesign data after doing a change
		/// </summary>
		/// <param name="newData">Data to which is wanted to change</param>
		/// <param name="changeInfo">Information about the change</param>
		/// <returns>boolean -> Is the new data successfully write?</returns>
        bool CommitData(DRDDataContract newData, SyneLin.Common.WsDataRecorderInfo changeInfo);
    }
}
