using System;
using System.Collections.Generic;

namespace PrideZa.DataModel.Collections;

// Removal from the hash-array-mapped trie; ImmutableHashMap.Remove calls it and the part has no copy.
internal sealed partial class ImmutableHashMap<TKey, TValue>
{
    internal sealed partial class Node
    {
        /// <summary>Returns a node without the key, or this same node when the key is not in it.</summary>
        public Node Remove(TKey key, int fullHash, int shift, IEqualityComparer<TKey> comparer)
        {
            uint bitpos = ToMask(fullHash >> shift);
            if ((_dataMap & bitpos) != 0)
            {
                int entryIndex = EntryIndex(bitpos);
                if (!comparer.Equals(_entries[entryIndex].Key, key))
                    return this;

                return new Node(_dataMap ^ bitpos, _nodeMap, _collisionMap, Without(_entries, entryIndex), _children);
            }

            if ((_collisionMap & bitpos) != 0)
            {
                int entryIndex = EntryIndex(bitpos);
                var collision = (Entry[])_entries[entryIndex].Value;
                int i = Array.FindIndex(collision, e => comparer.Equals(e.Key, key));
                if (i < 0)
                    return this;

                var entriesCopy = (Entry[])_entries.Clone();
                if (collision.Length == 2)
                {
                    // One key is left: the bucket turns back into a plain entry at the same index.
                    entriesCopy[entryIndex] = collision[1 - i];
                    return new Node(_dataMap | bitpos, _nodeMap, _collisionMap ^ bitpos, entriesCopy, _children);
                }

                entriesCopy[entryIndex] = new Entry(collision[i == 0 ? 1 : 0].Key, fullHash, Without(collision, i));
                return new Node(_dataMap, _nodeMap, _collisionMap, entriesCopy, _children);
            }

            if ((_nodeMap & bitpos) != 0)
            {
                int nodeIndex = NodeIndex(bitpos);
                var child = _children[nodeIndex].Remove(key, fullHash, shift + 5, comparer);
                if (ReferenceEquals(child, _children[nodeIndex]))
                    return this;

                if (child.IsEmpty)
                    return new Node(_dataMap, _nodeMap ^ bitpos, _collisionMap, _entries, Without(_children, nodeIndex));

                var children = (Node[])_children.Clone();
                children[nodeIndex] = child;
                return new Node(_dataMap, _nodeMap, _collisionMap, _entries, children);
            }

            return this;
        }

        private static T[] Without<T>(T[] items, int index)
        {
            var result = new T[items.Length - 1];
            Array.Copy(items, 0, result, 0, index);
            Array.Copy(items, index + 1, result, index, items.Length - index - 1);
            return result;
        }
    }
}
