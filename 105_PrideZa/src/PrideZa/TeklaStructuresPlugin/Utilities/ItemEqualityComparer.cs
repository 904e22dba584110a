using System;
using System.Collections.Generic;
using PrideZa.BIM.Common;
using Tekla.Structures;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Utilities
{
	/// <summary>
	/// Two items are equal when both are model objects sharing the same identifier; any other item
	/// never equals anything.
	/// </summary>
	public class ItemEqualityComparer : IEqualityComparer<Item>
	{
		public bool Equals(Item x, Item y)
		{
			ModelObject modelObject = x as ModelObject;
			bool result;
			if (modelObject == null)
			{
				bool flag = false;
				result = flag;
			}
			else
			{
				Identifier identifier = modelObject.Identifier;
				ModelObject modelObject2 = y as ModelObject;
				// A non-model-object y yields a null identifier, so the comparison returns false.
				Identifier id = (modelObject2 != null) ? modelObject2.Identifier : null;
				result = identifier.Equals(id);
			}
			return result;
		}

		public int GetHashCode(Item obj)
		{
			ModelObject modelObject = obj as ModelObject;
			bool flag = modelObject == null;
			int result;
			if (flag)
			{
				// Non-model objects all hash to zero, consistent with Equals treating them as
				// unequal.
				result = 0;
			}
			else
			{
				result = modelObject.Identifier.GetHashCode();
			}
			return result;
		}
	}
}
