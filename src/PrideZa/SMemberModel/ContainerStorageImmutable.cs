using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberModel
{
	/// <summary>
	/// The storage of a model held in the store: one immutable dictionary (id to item) a type of
	/// item. A copy shares the dictionaries of its source, so copying is cheap; a change through a
	/// container of the copy replaces the copy's dictionary only and leaves the source as it was.
	/// </summary>
	public class ContainerStorageImmutable : IContainerStorage
	{
		private readonly Dictionary<Type, object> items = new Dictionary<Type, object>();

		/// <summary>Storage read lazily when the copied storage is not a ContainerStorageImmutable.</summary>
		private readonly IContainerStorage source;

		public ContainerStorageImmutable()
		{
		}

		/// <summary>A copy of the storage given, to be changed without changing it.</summary>
		public ContainerStorageImmutable(IContainerStorage storage)
		{
			if (storage is ContainerStorageImmutable other)
			{
				lock (other.items)
				{
					foreach (KeyValuePair<Type, object> pair in other.items)
					{
						items.Add(pair.Key, pair.Value);
					}
				}
				source = other.source;
			}
			else
			{
				source = storage;
			}
		}

		public ImmutableDictionary<int, IConnectionPoint> ConnectionPoints
		{
			get { return GetItems<IConnectionPoint>(); }
			set { UpdateContainer(value); }
		}

		public ImmutableDictionary<int, IMaterial> Materials
		{
			get { return GetItems<IMaterial>(); }
			set { UpdateContainer(value); }
		}

		public ImmutableDictionary<int, ICrossSection> CrossSections
		{
			get { return GetItems<ICrossSection>(); }
			set { UpdateContainer(value); }
		}

		public ImmutableDictionary<int, IConnectedMember> ConnectedMembers
		{
			get { return GetItems<IConnectedMember>(); }
			set { UpdateContainer(value); }
		}

		public ImmutableDictionary<int, IBoltAssembly> BoltAssemblies
		{
			get { return GetItems<IBoltAssembly>(); }
			set { UpdateContainer(value); }
		}

		public ImmutableDictionary<int, IPin> Pins
		{
			get { return GetItems<IPin>(); }
			set { UpdateContainer(value); }
		}

		/// <summary>Replaces the items of type T by the dictionary given.</summary>
		public void UpdateContainer<T>(ImmutableDictionary<int, T> newItems)
		{
			lock (items)
			{
				items[typeof(T)] = newItems ?? ImmutableDictionary<int, T>.Empty;
			}
		}

		public IContainer<T> GetContainer<T>()
		{
			return new Container<T>(this);
		}

		public bool TryGetContainer<T>(out IContainer<T> container)
		{
			container = HasItems<T>() ? new Container<T>(this) : null;
			return container != null;
		}

		public void BeginTransaction(TransactionType type)
		{
		}

		public void EndTransaction()
		{
		}

		private bool HasItems<T>()
		{
			lock (items)
			{
				if (items.ContainsKey(typeof(T)))
				{
					return true;
				}
			}
			return source != null && source.TryGetContainer(out IContainer<T> _);
		}

		private ImmutableDictionary<int, T> GetItems<T>()
		{
			lock (items)
			{
				if (items.TryGetValue(typeof(T), out object found))
				{
					return (ImmutableDictionary<int, T>)found;
				}
				ImmutableDictionary<int, T> copied = ImmutableDictionary<int, T>.Empty;
				if (source != null && source.TryGetContainer(out IContainer<T> sourceContainer) && sourceContainer != null)
				{
					copied = sourceContainer.GetElements().ToImmutableDictionary();
				}
				items[typeof(T)] = copied;
				return copied;
			}
		}

		/// <summary>The id of a model item: IModelItem.Id, or its Id property.</summary>
		private static int IdOf(object item)
		{
			if (item is IModelItem modelItem)
			{
				return modelItem.Id;
			}
			PropertyInfo idProperty = item?.GetType().GetProperty("Id", typeof(int));
			if (idProperty == null)
			{
				throw new InvalidOperationException("The item has no Id: " + item);
			}
			return (int)idProperty.GetValue(item);
		}

		/// <summary>A container of the storage: every change replaces the storage's dictionary of T.</summary>
		private sealed class Container<T> : IContainer<T>
		{
			private readonly ContainerStorageImmutable storage;

			public Container(ContainerStorageImmutable storage)
			{
				this.storage = storage;
			}

			private ImmutableDictionary<int, T> Items
			{
				get { return storage.GetItems<T>(); }
				set { storage.UpdateContainer(value); }
			}

			public int Count
			{
				get { return Items.Count; }
			}

			public T this[int id]
			{
				get { return Items[id]; }
			}

			IReadOnlyDictionary<int, T> IContainer<T>.Items
			{
				get { return Items; }
			}

			public IReadOnlyDictionary<int, T> GetElements()
			{
				return Items;
			}

			public bool TryGetValue(int id, out T item)
			{
				return Items.TryGetValue(id, out item);
			}

			public void Add(T item, int id)
			{
				Items = Items.SetItem(id, item);
			}

			public void AddWithId(T item, int id)
			{
				Items = Items.SetItem(id, item);
			}

			public void SmartReplace(T item, int id)
			{
				Items = Items.SetItem(id, item);
			}

			public void Update(T item)
			{
				Items = Items.SetItem(IdOf(item), item);
			}

			public bool Remove(int id)
			{
				ImmutableDictionary<int, T> current = Items;
				if (!current.ContainsKey(id))
				{
					return false;
				}
				Items = current.Remove(id);
				return true;
			}

			public bool RemoveById(int id)
			{
				return Remove(id);
			}

			public void Clear()
			{
				Items = ImmutableDictionary<int, T>.Empty;
			}

			public IEnumerator<T> GetEnumerator()
			{
				return Items.OrderBy(x => x.Key).Select(x => x.Value).GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	}
}
