namespace PrideZa.TeklaStructuresPlugin.BimApi
{
    using Newtonsoft.Json;

    /// <summary>
    /// The names the importers read a token by: the exchange type name and the number.
    /// </summary>
    internal partial class PersistenceToken
    {
        [JsonIgnore]
        public string ClrTypeName => this.Type;

        [JsonIgnore]
        public object Value => this.No;
    }
}
