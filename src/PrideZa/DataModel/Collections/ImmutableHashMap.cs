using System;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace PrideZa.DataModel.Collections;

/// <summary>
/// Immutable hash map with unordered insertion
/// </summary>
/// <typeparam name="TKey">key</typeparam>
/// <typeparam name="TValue">value</typeparam>
internal sealed partial class ImmutableHashMap<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
{
    public static readonly ImmutableHashMap<TKey, TValue> Empty = new(
        ImmutableHashMap<TKey, TValue>.Node.Empty,
        0,
        EqualityComparer<TKey>.Default);

    internal readonly IEqualityComparer<TKey> KeyComparer;
    private readonly Node _root;
    private readonly int _count;

    /// <summary>
    /// Gets the number of elements in this set.
    /// </summary>
    public int Count => _count;

    /// <summary>
    /// The key comparer used by this map.
    /// </summary>
    public IEqualityComparer<TKey> Comparer => KeyComparer;

    private ImmutableHashMap(
        Node root,
        int count,
        IEqualityComparer<TKey> comparer)
    {
        _root = root;
        _count = count;
        KeyComparer = comparer;
    }

    public static ImmutableHashMap<TKey, TValue> Create(IEqualityComparer<TKey>? comparer = null)
    {
        // OPTIMIZATION: Use the default comparer if none is provided
        comparer ??= EqualityComparer<TKey>.Default;
        // Maps that use the default comparer share the single Empty instance.
        if (ReferenceEquals(comparer, EqualityComparer<TKey>.Default))
        {
            return Empty;
        }

        return new ImmutableHashMap<TKey, TValue>(new Node(0, 0, 0, Array.Empty<Entry>(), Array.Empty<Node>()), 0, comparer);
    }

    /// <summary>
    /// Returns a copy of the current map with a custom key comparer.
    /// </summary>
    /// <param name="comparer">The new comparer to use</param>
    /// <returns>An ImmutableHashMap with the new comparer.</returns>
    public ImmutableHashMap<TKey, TValue> WithComparer(IEqualityComparer<TKey>? comparer)
    {
        comparer ??= EqualityComparer<TKey>.Default;
        if (ReferenceEquals(this.KeyComparer, comparer))
        {
            return this;
        }

        // The existing nodes were placed by hashes from the old comparer, so every entry is
        // added again under the new comparer.
        var result = Create(comparer);
        foreach (var pair in this)
        {
            result = result.Add(pair.Key, pair.Value);
        }

        return result;
    }

    public ImmutableHashMap<TKey, TValue> Add(TKey key, TValue value)
    {
        int hash = KeyComparer.GetHashCode(key);
        // Adding a key that is already present replaces its value because overwrite is true. added
        // tells whether the count grows.
        var newRoot = _root.Add(in key, in value, hash, 0, true, KeyComparer, out bool added);
        if (ReferenceEquals(newRoot, _root))
            return this;

        return new ImmutableHashMap<TKey, TValue>(newRoot, added ? _count + 1 : _count, KeyComparer);
    }

    /// <summary>
    /// Use system indexer set operator this way -> map[key] = value;
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ImmutableHashMap<TKey, TValue> SetItem(TKey key, TValue value) => Add(key, value);

    public ImmutableHashMap<TKey, TValue> Remove(TKey key)
    {
        int hash = KeyComparer.GetHashCode(key);
        var newRoot = _root.Remove(key, hash, 0, KeyComparer);
        if (ReferenceEquals(newRoot, _root))
            return this;

        // When the map becomes empty, it falls back to the shared Empty if the comparer is the
        // default one.
        if (newRoot.IsEmpty)
        {
            if (ReferenceEquals(KeyComparer, EqualityComparer<TKey>.Default))
            {
                return Empty;
            }

            return new ImmutableHashMap<TKey, TValue>(
            new Node(0, 0, 0, Array.Empty<Entry>(), Array.Empty<Node>()),
            0,
            KeyComparer);
        }

        return new ImmutableHashMap<TKey, TValue>(newRoot, _count - 1, KeyComparer);
    }

    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        int hash = KeyComparer.GetHashCode(key);
        return _root.TryGetValue(key, hash, 0, KeyComparer, out value);
    }

    public TValue this[TKey key]
    {
        get
        {
            if (TryGetValue(key, out var value))
                return value;
            throw new KeyNotFoundException($"Key not found: {key}");
        }
    }

    public bool ContainsKey(TKey key) =>
        TryGetValue(key, out _);

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _root.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    internal struct Entry
    {
        public TKey Key;
        public int Hash;
        // If collision there some Entry instances then data are stored in it and on this field there is Entry[].
        // If there is no collision on data in Entry[] field there is the only Entry with this field pointing to the value.
        public object Value;

        public Entry(TKey key, int hash, object value)
        {
            this.Key = key;
            this.Hash = hash;
            this.Value = value;
        }
    }

    internal sealed partial class Node
    {
        /// <summary>
        /// 5 bits per level select one of 32 slots, so a 32-bit hash runs out after about 7 levels.
        /// </summary>
        private const int BitsPerLevel = 5;
        private const int BitMask = 31;

        public static readonly Node Empty = new Node(0, 0, 0, Array.Empty<Entry>(), Array.Empty<Node>());

        private readonly uint _dataMap;
        private readonly uint _nodeMap;
        private readonly uint _collisionMap;

        /// <summary>
        /// All entries which are as hash leaves.
        /// There are no growables.
        /// </summary>
        private readonly Entry[] _entries;

        /// <summary>
        /// All children nodes which are so big that they need their own node level.
        /// </summary>
        private readonly Node[] _children;

        public bool IsEmpty => _dataMap == 0 && _nodeMap == 0 && _collisionMap == 0;

        internal Node(uint dataMap, uint nodeMap, uint collisionMap, Entry[] entries, Node[] children)
        {
            _dataMap = dataMap;
            _nodeMap = nodeMap;
            _collisionMap = collisionMap;
            _entries = entries;
            _children = children;
        }

        private Node(in Entry entry, int hash)
        {
            uint entryMask = ToMask(hash);
            _dataMap = entryMask;
            _nodeMap = 0;
            _collisionMap = 0;
            _entries = new[] { entry };
            _children = Array.Empty<Node>();
        }

        // Others: These methods look up bit positions in the bitmaps, retrieving the indices into the _entries and _children arrays respectively.

        /// <summary>
        /// <para>
        /// "DataMap" stores the information about which content positions are populated with user data.
        /// A bit position in _dataMap is set if this Node contains user data at the corresponding index in _entries.
        /// As a matter of convention, we R-align the elements in _entries in order of their occurrence in the hash-array-mapped trie’s _dataMap.
        /// </para>
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private int EntryIndex(uint bitmap)
        {
            // Plain entries and collision buckets share _entries, ordered by bit. The index is the
            // number of set bits below this one. For example, with bits 1 and 4 set, bit 4 maps to
            // index 1.
            return BitOperations.PopCount((_dataMap | _collisionMap) & (bitmap - 1));
        }

        /// <summary>
        /// "NodeMap" stores the information about which content positions are populated with child/sub nodes.
        /// A bit position in _nodeMap is set if this Node contains a child/sub node at the corresponding index in _children.
        /// As a matter of convention, we R-align the elements in _children in order of their occurrence in the hash-array-mapped trie’s _nodeMap.
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private int NodeIndex(uint bitmap)
        {
            return BitOperations.PopCount(_nodeMap & (bitmap - 1));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static uint ToMask(int hash)
        {
            // Uses the low 5 bits of the already shifted hash. For example, a value of 37 sets bit
            // 5.
            return 1u << (hash & BitMask);
        }
        public Node Add(in TKey key, in TValue value, int fullHash, int shift, bool overwrite, IEqualityComparer<TKey> comparer, out bool added)
        {
            // Add, TryGetValue and the child descent must all shift by the same 5 bits per level,
            // or a key is looked up in a different slot than it was stored in.
            uint bitpos = ToMask(fullHash >> shift);
            if ((_dataMap & bitpos) != 0)
            {
                int entryIndex = EntryIndex(bitpos);
                ref var entry = ref _entries[entryIndex];
                if (comparer.Equals(entry.Key, key))
                {
                    if (!overwrite)
                    {
                        added = false;
                        return this;
                    }

                    added = false; // the key is already present, we replace the value
                    var entriesCopy = Unsafe.As<Entry[]>(_entries.Clone());
                    entriesCopy[entryIndex].Value = value; // replace the value with new one
                    return new Node(_dataMap, _nodeMap, _collisionMap, entriesCopy, _children);
                }

                // Same full hash but a different key: deeper levels cannot tell them apart, so the
                // slot turns into a collision bucket. Its bit moves from _dataMap to
                // _collisionMap, and its index in _entries stays the same.
                if (entry.Hash == fullHash)
                {
                    // Hash is equal but keys are not equal - we have a new collision
                    var newEntries = new Entry[] { entry, new Entry(key, fullHash, value) };
                    var entriesCopy = Unsafe.As<Entry[]>(_entries.Clone());
                    entriesCopy[entryIndex] = new Entry(entry.Key, fullHash, newEntries);

                    added = true;
                    return new Node(_dataMap ^ bitpos, _nodeMap, _collisionMap | bitpos, entriesCopy, _children);
                }

                //  Slot is taken by a hash and key is different - we need to create a new node and move that occupied slot into it
                int nextShift = shift + BitsPerLevel;
                // Pushes the existing entry one level down, using its own hash shifted to the next
                // level, then adds the new key next to it. The two may clash again and go deeper
                // still.
                var node = new Node(entry, entry.Hash >> nextShift).Add(key, value, fullHash, nextShift, overwrite, comparer, out _);

                {
                    // Copy entries without the one that we are going to move to the new node
                    var newEntries = new Entry[_entries.Length - 1];

                    if (entryIndex > 0)
                    {
                        Array.Copy(_entries, 0, newEntries, 0, entryIndex);
                    }

                    if (entryIndex + 1 < _entries.Length)
                    {
                        Array.Copy(_entries, entryIndex + 1, newEntries, entryIndex, _entries.Length - entryIndex - 1);
                    }

                    int nodeMapIndex = NodeIndex(bitpos);

                    var newChildren = new Node[_children.Length + 1];
                    newChildren[nodeMapIndex] = node;

                    if (nodeMapIndex > 0)
                    {
                        Array.Copy(_children, 0, newChildren, 0, nodeMapIndex);
                    }

                    if (nodeMapIndex < _children.Length)
                    {
                        Array.Copy(_children, nodeMapIndex, newChildren, nodeMapIndex + 1, _children.Length - nodeMapIndex);
                    }

                    added = true;
                    return new Node(_dataMap ^ bitpos, _nodeMap | bitpos, _collisionMap, newEntries, newChildren);
                }
            }

            // collision found
            if ((_collisionMap & bitpos) != 0)
            {
                int entryIndex = EntryIndex(bitpos);
                var currentCollision = (Entry[])_entries[entryIndex].Value;

                // try to find the key, on equal and replace check or add
                for (int i = 0; i < currentCollision.Length; i++)
                {
                    if (comparer.Equals(currentCollision[i].Key, key))
                    {
                        if (!overwrite)
                        {
                            added = false;
                            return this;
                        }

                        added = false; // we did not add while we are in collision, we replace the value
                        var newCollision = (Entry[])currentCollision.Clone();
                        newCollision[i] = new Entry(key, fullHash, value);
                        var entriesCopy = Unsafe.As<Entry[]>(_entries.Clone());
                        entriesCopy[entryIndex] = new Entry(currentCollision[0].Key, fullHash, newCollision);
                        return new Node(_dataMap, _nodeMap, _collisionMap, entriesCopy, _children);

                    }
                }

                // collision not found, add new
                added = true;
                var newCollisionArray = new Entry[currentCollision.Length + 1];
                Array.Copy(currentCollision, newCollisionArray, currentCollision.Length);
                newCollisionArray[currentCollision.Length] = new Entry(key, fullHash, value);

                var entriesCopy2 = Unsafe.As<Entry[]>(_entries.Clone());
                entriesCopy2[entryIndex] = new Entry(currentCollision[0].Key, fullHash, newCollisionArray);
                return new Node(_dataMap, _nodeMap, _collisionMap, entriesCopy2, _children); // do not touch _dataMap, _nodeMap to invoke copy on write
            }

            if ((_nodeMap & bitpos) != 0) // search child node
            {
                int nodeIndex = NodeIndex(bitpos);
                var childNode = _children[nodeIndex].Add(key, value, fullHash, shift + BitsPerLevel, overwrite, comparer, out added);
                // When the key is already present and overwrite is false, the child is unchanged,
                // so this node is returned as is.
                if (!added && !overwrite)
                {
                    // Only the child array is copied. Entries and bitmaps are shared with the old
                    // node.
                    return this;
                }

                var newChildren = (Node[])_children.Clone();
                newChildren[nodeIndex] = childNode;
                return new Node(_dataMap, _nodeMap, _collisionMap, _entries, newChildren); // do not touch _dataMap, _nodeMap to invoke copy on write
            }

            // No entry was found, add a new one inside _entries
            added = true;
            int entriesMapIndex = EntryIndex(bitpos);

            //  Insert new data after other data at the same hash level
            var newDataEntries = new Entry[_entries.Length + 1];
            newDataEntries[entriesMapIndex] = new Entry(key, fullHash, value);

            if (entriesMapIndex > 0)
            {
                Array.Copy(_entries, 0, newDataEntries, 0, entriesMapIndex);
            }

            if (entriesMapIndex < _entries.Length)
            {
                Array.Copy(_entries, entriesMapIndex, newDataEntries, entriesMapIndex + 1, _entries.Length - entriesMapIndex);
            }

            return new Node(_dataMap | bitpos, _nodeMap, _collisionMap, newDataEntries, _children);
        }

        public bool TryGetValue(TKey key, int fullHash, int shift, IEqualityComparer<TKey> comparer,
            [MaybeNullWhen(false)] out TValue value)
        {
            uint bitpos = ToMask(fullHash >> shift);
            if ((_dataMap & bitpos) != 0)
            {
                int entriesMapIndex = EntryIndex(bitpos);
                Entry entry = _entries[entriesMapIndex];
                if (comparer.Equals(entry.Key, key))
                {
                    value = (TValue)_entries[entriesMapIndex].Value;
                    return true;
                }

                value = default;
                return false;
            }
            
            // collision found
            if ((_collisionMap & bitpos) != 0)
            {
                int entriesMapIndex = EntryIndex(bitpos);
                var entries = (Entry[])_entries[entriesMapIndex].Value;

                // try to find the key
                foreach (var pair in entries)
                {
                    if (comparer.Equals(pair.Key, key))
                    {
                        value = (TValue)pair.Value;
                        return true;
                    }
                }

                value = default;
                return false;
            }

            if ((_nodeMap & bitpos) != 0) // search child node
            {
                int childNodeIndex = NodeIndex(bitpos);
                return _children[childNodeIndex].TryGetValue(key, fullHash, shift + BitsPerLevel, comparer, out value);
            }

            value = default;
            return false;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            var entryCount = BitOperations.PopCount(_dataMap | _collisionMap);
            var nodeCount = BitOperations.PopCount(_nodeMap);
            uint entryBits = _dataMap | _collisionMap;
            for (int i = 0; i < entryCount; i++)
            {
                var entry = _entries[i];
                // Isolates the lowest set bit, so each entry is matched with its own bit in the
                // same order that EntryIndex uses.
                uint entryBit = entryBits & (~entryBits + 1);
                entryBits &= entryBits - 1;

                if ((_collisionMap & entryBit) != 0)
                {
                    var collisionEntries = Unsafe.As<Entry[]>(entry.Value);
                    foreach (var item in collisionEntries)
                    {
                        yield return new KeyValuePair<TKey, TValue>(item.Key, (TValue)item.Value);
                    }
                    continue;
                }

                yield return new KeyValuePair<TKey, TValue>(entry.Key, (TValue)entry.Value);
            }

            // Children come after all entries of this node, so the enumeration order follows the
            // trie layout rather than insertion order.
            for (int i = 0; i < nodeCount; i++)
            {
                var node = _children[i];
                foreach (var item in node)
                {
                    yield return item;
                }
            }
        }
    }
}
