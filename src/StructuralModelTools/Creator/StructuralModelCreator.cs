using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CI.DataModel;
using GALVENO.StructModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// Builds the items of a structural model from the elements of an open model: each element is
	/// created, converted, checked and edited by the tables of <see cref="ObjectsFactory"/>.
	/// </summary>
	public class StructuralModelCreator
	{
		/// <summary>The tables that create and fill the model items; derived creators replace it.</summary>
		protected ObjectsFactory objectFactory = new ObjectsFactory();

		/// <summary>Every converted pair, open element first, in the order of conversion.</summary>
		private readonly List<KeyValuePair<object, object>> converted = new List<KeyValuePair<object, object>>();

		public StructuralModelCreator(IStructuralModel structuralModel)
		{
			StructuralModel = structuralModel;
		}

		/// <summary>The model the items are created in.</summary>
		public IStructuralModel StructuralModel { get; }

		/// <summary>
		/// Converts every element of the open model, checks the created items and runs the
		/// post-creation step; returns the items by the open element they come from.
		/// </summary>
		public ReferenceElementMap Create(OpenModel openModel, OpenMessages messages)
		{
			ReferenceElementMap refMap = new ReferenceElementMap();
			converted.Clear();
			foreach (PropertyInfo property in typeof(OpenModel).GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetIndexParameters().Length != 0 || !(property.GetValue(openModel) is IList list))
				{
					continue;
				}

				foreach (object openObj in list)
				{
					if (openObj is OpenElementId)
					{
						ConvertObject(openObj, openModel, true, refMap, messages);
					}
				}
			}

			PostCheckData(openModel, refMap, messages);
			PostCreatingAction(openModel, refMap);
			return refMap;
		}

		/// <summary>
		/// Creates and fills the item of an open object. An open element already converted is not
		/// converted again; with <paramref name="bRecursive"/> the new item is kept in
		/// <paramref name="refMap"/> so later references reuse it, without it the item belongs to its
		/// caller alone (a point of a polyline, a component of a section). Null when no item is made.
		/// </summary>
		public object ConvertObject(object openObj, OpenModel openModel, bool bRecursive, ReferenceElementMap refMap, OpenMessages messages)
		{
			if (openObj == null)
			{
				return null;
			}

			OpenElementId openElement = openObj as OpenElementId;
			if (openElement != null && refMap.TryGetValue(openElement, out IModelItem existing))
			{
				return existing;
			}

			object smObj = objectFactory.UserCreator(this, openObj, openModel, refMap, messages);
			if (smObj == null)
			{
				return null;
			}

			// Kept before the conversion, so an element that refers back to this one finds it.
			if (bRecursive && openElement != null && smObj is IModelItem item)
			{
				refMap[openElement] = item;
			}

			objectFactory.UserConversion(this, openObj, smObj, openModel, refMap, messages);
			object edited = objectFactory.UserPostCreationEditData(this, openObj, smObj, openModel, refMap, messages);
			if (!ReferenceEquals(edited, smObj) && bRecursive && openElement != null)
			{
				if (edited is IModelItem editedItem)
				{
					refMap[openElement] = editedItem;
				}
				else
				{
					refMap.Remove(openElement);
				}
			}

			if (edited != null)
			{
				converted.Add(new KeyValuePair<object, object>(openObj, edited));
			}

			return edited;
		}

		/// <summary>Runs the data check of every converted pair; a rejected one is reported by its check.</summary>
		protected virtual void PostCheckData(OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			foreach (KeyValuePair<object, object> pair in converted)
			{
				objectFactory.CheckData(this, pair.Key, pair.Value, openModel, messages);
			}
		}

		/// <summary>Stores the created items in the model.</summary>
		protected virtual void PostCreatingAction(OpenModel openModel, ReferenceElementMap refMap)
		{
			StructuralModel.Commit();
		}
	}
}
