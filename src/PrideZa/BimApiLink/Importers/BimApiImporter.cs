namespace PrideZa.BimApiLink.Importers
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using Nito.Disposables;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// Runs the importers of a link: each identifier is made into its object once, by the importer
	/// registered for its type, and later requests get the same object. While a session is entered,
	/// importers and exchange objects resolve the identifiers they refer to through it.
	/// </summary>
	public class BimApiImporter : IBimApiImporter
	{
		private static readonly AsyncLocal<IBimApiImporter> current = new AsyncLocal<IBimApiImporter>();

		private readonly Dictionary<Type, object> importers = new Dictionary<Type, object>();
		private readonly Dictionary<IIdentifier, IIdeaObject> objects = new Dictionary<IIdentifier, IIdeaObject>();

		/// <summary>The importer of the session entered on this flow, or null outside a session.</summary>
		public static IBimApiImporter Current => current.Value;

		public BimApiImporter Register<T>(IImporter<T> importer)
			where T : IIdeaObject
		{
			importers[typeof(T)] = importer ?? throw new ArgumentNullException(nameof(importer));
			return this;
		}

		/// <summary>Makes this importer the current one until the result is disposed.</summary>
		public IDisposable Enter()
		{
			IBimApiImporter previous = current.Value;
			current.Value = this;
			return new Disposable(() => current.Value = previous);
		}

		/// <summary>Forgets the objects made so far, so the next requests read the model again.</summary>
		public void Clear()
		{
			objects.Clear();
		}

		public T Get<T>(Identifier<T> identifier)
			where T : IIdeaObject
		{
			T result = Make(identifier);
			if (result is null)
			{
				throw new InvalidOperationException($"The importer of {typeof(T).Name} made nothing for '{identifier.GetStringId()}'.");
			}

			return result;
		}

		/// <summary>As <see cref="Get{T}"/>, but gives null when the importer makes nothing.</summary>
		public T GetMaybe<T>(Identifier<T> identifier)
			where T : IIdeaObject
		{
			return Make(identifier);
		}

		private T Make<T>(Identifier<T> identifier)
			where T : IIdeaObject
		{
			if (identifier is null)
			{
				throw new ArgumentNullException(nameof(identifier));
			}

			if (objects.TryGetValue(identifier, out IIdeaObject made))
			{
				return (T)made;
			}

			if (!importers.TryGetValue(typeof(T), out object importer))
			{
				throw new InvalidOperationException($"No importer is registered for {typeof(T).Name}.");
			}

			using (Enter())
			{
				T result = ((IImporter<T>)importer).Create(identifier);
				if (result is not null)
				{
					objects[identifier] = result;
				}

				return result;
			}
		}
	}
}
