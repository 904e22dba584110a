using System;
using System.Collections.Generic;

namespace SyneLin.DRDesign.Nonconformity
{
    /// <summary>
    /// The nonconformities found in a design model: for each kind of issue (keyed by the issue
    /// type's name) the model elements it is attached to, in the order attached.
    /// </summary>
    public class DRModelNonConformities
    {
        private readonly Dictionary<string, List<ModelBase>> attached = new Dictionary<string, List<ModelBase>>();

        public void Attach(Type issueType, ModelBase element)
        {
            if (!attached.TryGetValue(issueType.Name, out var elements))
            {
                elements = new List<ModelBase>();
                attached.Add(issueType.Name, elements);
            }
            elements.Add(element);
        }

        /// <summary>The elements the issue with the key is attached to; empty when none.</summary>
        public IList<ModelBase> GetAttachedModelElements(string key)
        {
            return attached.TryGetValue(key, out var elements) ? elements : new List<ModelBase>();
        }

        public bool Contains(ModelBase element, string key)
        {
            return attached.TryGetValue(key, out var elements) && elements.Contains(element);
        }
    }
}
