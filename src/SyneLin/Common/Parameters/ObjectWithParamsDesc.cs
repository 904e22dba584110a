namespace SyneLin.Common.Parameters
{
    /// <summary>Description of an object that has parameters: its type, id and name.</summary>
    public class ObjectWithParamsDesc
    {
        public string PropertyType { get; set; }

        public string ObjectId { get; set; }

        public string Name { get; set; }
    }
}
