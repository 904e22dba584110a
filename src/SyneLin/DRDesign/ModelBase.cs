using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesign
{
    public abstract class ModelBase
    {
        private readonly List<object> attributes = new List<object>();

        public int Id { get; set; }

        public int OperationId { get; set; }

        public string Name { get; set; }

        public void AddAttribute(object attribute)
        {
            attributes.Add(attribute);
        }

        public T GetAttribute<T>()
        {
            return attributes.OfType<T>().FirstOrDefault();
        }

        public bool HasAttribute<T>()
        {
            return attributes.OfType<T>().Any();
        }

        public IEnumerable<T> GetAttributesOfType<T>()
        {
            return attributes.OfType<T>();
        }

        /// <summary>Drops the attributes of the new one's type and adds the new one.</summary>
        public void ReplaceAttribute<T>(T attribute)
        {
            attributes.RemoveAll(a => a is T);
            attributes.Add(attribute);
        }

        /// <summary>Records in the model's nonconformities that the issue applies to this item.</summary>
        public void AttachIssue(Nonconformity.DRModelNonConformities nonconformities, System.Type issueType)
        {
            nonconformities.Attach(issueType, this);
        }

        public void AddIssue(Nonconformity.DRModelNonConformities nonconformities, System.Type issueType)
        {
            nonconformities.Attach(issueType, this);
        }

        /// <summary>Text of the messages joined to this item, one a line.</summary>
        public string InfoMessage { get; set; }

        public void UnionInfoMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
                return;
            InfoMessage = string.IsNullOrEmpty(InfoMessage) ? message : InfoMessage + System.Environment.NewLine + message;
        }
    }
}
