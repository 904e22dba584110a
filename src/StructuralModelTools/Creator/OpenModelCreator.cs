using System;
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// Builds an open model from the items of a structural model, the counterpart of
	/// <see cref="StructuralModelCreator"/>. An item is converted once: the open element made of it
	/// is kept in the reference map, so every later reference to the item points at that element.
	/// </summary>
	public class OpenModelCreator
	{
		public OpenModelCreator(OpenModel openModel)
		{
			OpenModel = openModel;
		}

		/// <summary>The model the open elements are added to.</summary>
		public OpenModel OpenModel { get; }

		/// <summary>
		/// The open element of a structural model item (a material of a section part): the one
		/// made before, else a new one added to the open model and kept in <paramref name="refMap"/>.
		/// Null when the item is missing or has no open counterpart, unless
		/// <paramref name="isMandatory"/>, which throws then.
		/// </summary>
		public object GetOpenModelReference(object smObj, Dictionary<IModelItem, OpenElementId> refMap, bool isMandatory)
		{
			IModelItem item = smObj as IModelItem;
			if (item != null && refMap.TryGetValue(item, out OpenElementId known))
			{
				return known;
			}

			OpenElementId created = CreateOpenElement(smObj);
			if (created == null)
			{
				if (isMandatory)
				{
					throw new ArgumentException("No open model element for " + (smObj?.GetType().Name ?? "null"), nameof(smObj));
				}

				return null;
			}

			OpenModel.AddObject(created);
			if (item != null)
			{
				refMap[item] = created;
			}

			return created;
		}

		/// <summary>The open material of a structural model material, by its kind; null for any other item.</summary>
		private static OpenElementId CreateOpenElement(object smObj)
		{
			Material mat;
			switch (smObj)
			{
				case IMatSteel steel:
					mat = new MatSteelEc2 { fy = steel.fy, fu = steel.fu };
					break;
				case IMatConcrete _:
					mat = new MatConcreteEc2();
					break;
				case IMatReinforcement _:
					mat = new MatReinforcementEc2();
					break;
				default:
					return null;
			}

			IMaterial source = (IMaterial)smObj;
			mat.Id = source.Id;
			mat.Name = source.Name;
			mat.E = source.E;
			mat.Poisson = source.Poisson;
			mat.G = source.E / (2 * (1 + source.Poisson));
			return mat;
		}
	}
}
