using System;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.WsLibCssService
{
	/// <summary>The library (MPRL) storage the cross-section service reads, set up once for a storage type.</summary>
	public static class MprlSimpleService
	{
		/// <summary>The storage; null until <see cref="InitializeDataStorage"/> is called.</summary>
		public static IStorage MprlStorage { get; private set; }

		public static void InitializeDataStorage(StorageType storageType)
		{
			MprlStorage = MprlModel.StorageManager.StorageManager.Instance.GetStorageByType(storageType);
		}

		/// <summary>The element <paramref name="elementId"/> of table <paramref name="tableId"/>; null if none.</summary>
		public static IMprlElement GetMprlElement(Guid tableId, Guid elementId)
		{
			IMprlElementHeader header = MprlStorage.GetTable(tableId).FirstOrDefault(h => h.UniqueElementId == elementId);
			return header == null ? null : MprlStorage.GetMprlElement(header);
		}
	}
}
