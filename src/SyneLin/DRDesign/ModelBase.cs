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
    }
}
