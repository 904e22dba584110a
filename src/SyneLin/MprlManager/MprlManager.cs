using System;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.MprlManager
{
	/// <summary>The library (MPRL) manager: looks elements up in the storage of one storage type.</summary>
	public class MprlManager : MPRL.IMprlManager
	{
		private readonly IStorage storage;

		public MprlManager(StorageType storageType)
		{
			storage = MprlModel.StorageManager.StorageManager.Instance.GetStorageByType(storageType);
		}

		/// <summary>A manager on the storage of the default storage type.</summary>
		public static MprlManager CreateInstance()
		{
			return new MprlManager(MprlModel.StorageManager.StorageManager.DefaultStorageType);
		}

		/// <summary>A new filter that lets every element pass.</summary>
		public IMprlFilter CreateFilter()
		{
			return new MprlFilter();
		}

		public IMprlElementHeader GetMprlElementHeader(string elementName, Guid mprlTableId, IMprlFilter filter)
		{
			// A table named picks the element by name in that table; else the filter picks it in any table.
			return mprlTableId == Guid.Empty
				? storage.SearchElement(filter, elementName)
				: storage.GetTable(mprlTableId).FirstOrDefault(h => h.Name == elementName);
		}

		/// <summary>The element the header of <see cref="GetMprlElementHeader"/> heads; null if none. The name conversion table is not used by this storage.</summary>
		public IMprlElement GetMprlElement(string elementName, Guid mprlTableId, IMprlFilter filter, string[] nameConversionTable = null)
		{
			IMprlElementHeader header = GetMprlElementHeader(elementName, mprlTableId, filter);
			return header == null ? null : storage.GetMprlElement(header);
		}
	}
}
