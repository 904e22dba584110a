using System;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// A connection design item offered by the design proposer.
	/// </summary>
	public interface IConDesignItem
	{
		Guid ConDesignItemId { get; }

		string Name { get; }

		/// <summary>Name of the design code the item is made for.</summary>
		string DesignCode { get; }

		/// <summary>The typology the design is made for and how it is manufactured.</summary>
		ConDesignData DesignData { get; }
	}
}
