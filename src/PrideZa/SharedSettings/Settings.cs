using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings;

/// <summary>
/// Reads the settings from the providers in their order: a value the first provider holds wins
/// over the later ones (user values before defaults).
/// </summary>
public class Settings<TRoot> : ISettings<TRoot> where TRoot : IRoot, new()
{
	private readonly IKeyBuilder<TRoot> keyBuilder;
	private readonly IValuesToObjectTreeConverter valuesToObjectTreeConverter;
	private readonly IEnumerable<IReadOnlyProvider> providers;

	public Settings(IKeyBuilder<TRoot> keyBuilder, IValuesToObjectTreeConverter valuesToObjectTreeConverter, IEnumerable<IReadOnlyProvider> providers)
	{
		this.keyBuilder = keyBuilder;
		this.valuesToObjectTreeConverter = valuesToObjectTreeConverter;
		this.providers = providers;
	}

	public async Task<T> FetchAsync<T>(Expression<Func<TRoot, T>> callChain, CancellationToken cancellationToken = default)
	{
		var keys = keyBuilder.BuildKeys(callChain);
		var values = new SortedDictionary<Key, object>();
		foreach (var key in keys)
		{
			values[key] = null;
		}

		foreach (var provider in providers)
		{
			var fetched = await provider.FetchAsync(keys, cancellationToken);
			foreach (var keyValue in keys.Zip(fetched, (key, value) => new { key, value }))
			{
				if (values[keyValue.key] == null)
				{
					values[keyValue.key] = keyValue.value;
				}
			}
		}

		var root = valuesToObjectTreeConverter.Convert<TRoot>(values);
		return callChain.Compile()(root);
	}
}
