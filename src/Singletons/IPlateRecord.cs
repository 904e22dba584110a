/*
 * Declares a plate contract combining four external object interfaces and adding string properties
 * for material, number, origin and name.
 */
#pragma warning disable
using Singletons;
using System.Runtime.CompilerServices;

namespace Singletons
{
	internal interface IPlateRecord : PrideZa.BimApi.IIdeaPlate, PrideZa.BimApi.IIdeaObjectConnectable, PrideZa.BimApi.IIdeaPersistentObject, PrideZa.BimApi.IIdeaObject
	{
		string MaterialNo
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike the other three properties, No has no setter here.
		/// </summary>
		string No
		{
			get;
		}

		string OriginNo
		{
			get;
			set;
		}

		string Name
		{
			get;
			set;
		}
	}
}
