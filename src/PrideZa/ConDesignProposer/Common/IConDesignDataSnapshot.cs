using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Design sets and design items of one data source as read at one time.
	/// </summary>
	public interface IConDesignDataSnapshot
	{
		IList<ConDesignSet> DesignSets { get; }

		IList<ConDesignItem> DesignItems { get; }
	}
}
