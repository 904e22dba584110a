/*
 * Bundles several changes into one that applies each member in list order to the shared
 * dictionaries and returns all ids they report.
 */
using System;
using System.Collections.Generic;
namespace PrideZa.DataModel.Changes;

public class ChangeSet : IChange
{
    private readonly IChange[] _changes;

    public ChangeSet(List<IChange> changes)
    {
        // Copies the list, so later edits to the caller's list do not change this set.
        _changes = changes.ToArray();
    }

    public IEnumerable<Guid> Apply(
        Dictionary<Guid, Entity> data,
        Dictionary<Guid, List<Guid>> reverseIndex)
    {
        var modified = new List<Guid>();
        for (var i = 0; i < _changes.Length; i++)
        {
            var newModified = _changes[i].Apply(data, reverseIndex);
            modified.AddRange(newModified);
        }

        return modified;
    }
}
