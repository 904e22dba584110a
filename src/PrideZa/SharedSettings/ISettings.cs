using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings;

/// <summary>
/// Access to one tree of shared settings.
/// </summary>
public interface ISettings<TRoot> where TRoot : IRoot, new()
{
	/// <summary>
	/// The part of the tree the call chain selects, filled with the stored values.
	/// </summary>
	Task<T> FetchAsync<T>(Expression<Func<TRoot, T>> callChain, CancellationToken cancellationToken = default);
}
