namespace SyneLin.Common
{
    /// <summary>One change of the working set: an action on the value with the given type name and id.</summary>
    public class WsDataRecord
    {
        public WsDataRecordAction Action { get; set; }

        public int Id { get; set; }

        /// <summary>The same id as <see cref="Id"/>.</summary>
        public int ID
        {
            get => Id;
            set => Id = value;
        }

        /// <summary>Name of the kind of value, such as a type identifier.</summary>
        public string Type { get; set; }

        public object Value { get; set; }
    }
}
