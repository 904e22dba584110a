using System.Collections.Generic;

namespace CI.DataModel
{
	/// <summary>
	/// The model of a 3D scene: the model items shown, the data elements drawn with them (dimension
	/// and leader lines, bolts...), and the items handed to the designer. Scene builder tasks fill it.
	/// </summary>
	public interface IDataModel
	{
		/// <summary>The model items of the scene.</summary>
		IList<IModelItem> ModelItems { get; }

		void Add(IModelItem item);

		void AddItem(IModelItem item);

		void AddItems(IEnumerable<IModelItem> items);

		void Remove(IEnumerable<IModelItem> items);

		void RemoveItems(IEnumerable<IModelItem> items);

		/// <summary>Adds an element drawn in the scene.</summary>
		void AddDataElement(IModelItem element);

		void RemoveDataElements(IEnumerable<IModelItem> elements);

		/// <summary>The data elements of the scene.</summary>
		IList<IModelItem> DataCollection { get; }

		int CountDataElements { get; }

		/// <summary>Redraws a changed data element.</summary>
		void UpdateDataElement(IModelItem element);

		void UpdateDataElements(IEnumerable<IModelItem> elements);

		/// <summary>Tells the views of the scene that the model changed.</summary>
		void Notify();

		/// <summary>Adds an element as a child in the scene's hierarchy.</summary>
		void AppendHierarchyChild(IModelItem child);

		/// <summary>Hands a model item to the designer (editable in the scene).</summary>
		void AddModelItemToDesigner(IModelItem item);

		void RemoveModelItemsFromDesigner(IEnumerable<IModelItem> items);
	}
}
