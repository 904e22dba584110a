/*
 * Treats two Tekla items as equal when both are ModelObjects with equal Identifiers, and hashes
 * that same Identifier so hashing agrees with equality.
 */
using System;
using System.Collections.Generic;
using PrideZa.BIM.Common;
using Tekla.Structures;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Utilities
{
	public class ItemEqualityComparer : IEqualityComparer<Item>
	{
		public bool Equals(Item x, Item y)
		{
			ModelObject modelObject = x as ModelObject;
			bool result;
			// An x that is not a ModelObject never equals anything, not even itself.
			if (modelObject == null)
			{
				result = false;
			}
			else
			{
				Identifier identifier = modelObject.Identifier;
				ModelObject otherModelObject = y as ModelObject;
				Identifier otherIdentifier = (otherModelObject != null) ? otherModelObject.Identifier : null;
				result = identifier.Equals(otherIdentifier);
			}
			return result;
		}

		public int GetHashCode(Item obj)
		{
			ModelObject modelObject = obj as ModelObject;
			int result;
			if (modelObject == null)
			{
				// Every non-model item hashes to 0, which cannot break equality because such items
				// never compare equal.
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
