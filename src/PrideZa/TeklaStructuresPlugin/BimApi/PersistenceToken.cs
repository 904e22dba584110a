namespace PrideZa.TeklaStructuresPlugin.BimApi
{
    using System;
    using Newtonsoft.Json.Linq;
    using PrideZa.BimApi;

    /// <summary>
    /// Saveable reference to an exchange object: its number plus the name of the exchange interface
    /// it was exported as. The parameterless constructor lets a deserializer fill both properties.
    /// </summary>
    internal partial class PersistenceToken : IIdeaPersistenceToken
    {
        /// <summary>
        /// Backing field of No
        /// </summary>
        private object no;

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistenceToken" /> class.
        /// </summary>
        public PersistenceToken()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistenceToken" /> class.
        /// </summary>
        /// <param name="bimApiObject">The BIM API object.</param>
        public PersistenceToken(BimApiObject bimApiObject)
        {
            this.No = bimApiObject.No;
            string name = bimApiObject.GetType().FullName;
            if (name == null)
            {
                throw new ArgumentException("Cannot serialize token with an empty type.", "type");
            }

            this.Type = name;

            Type interfaceType = null;
            // Order matters. The first matching interface wins, so an object that implements
            // several of them is stored under the earliest one in this chain.
            if (bimApiObject is IIdeaConnectionPoint)
            {
                interfaceType = typeof(IIdeaConnectionPoint);
            }
            else if (bimApiObject is IIdeaNode)
            {
                interfaceType = typeof(IIdeaNode);
            }
            else if (bimApiObject is IIdeaMember1D)
            {
                interfaceType = typeof(IIdeaMember1D);
            }
            else if (bimApiObject is IIdeaPlate)
            {
                interfaceType = typeof(IIdeaPlate);
            }
            else if (bimApiObject is IIdeaWeld)
            {
                interfaceType = typeof(IIdeaWeld);
            }
            else if (bimApiObject is IIdeaBoltGrid)
            {
                interfaceType = typeof(IIdeaBoltGrid);
            }
            else if (bimApiObject is IIdeaFoldedPlate)
            {
                interfaceType = typeof(IIdeaFoldedPlate);
            }
            else if (bimApiObject is IIdeaCut)
            {
                interfaceType = typeof(IIdeaCut);
            }
            else if (bimApiObject is IIdeaConnectedMember)
            {
                interfaceType = typeof(IIdeaConnectedMember);
            }
            else
            {
                // Objects matching none of the interfaces above cannot get a token. A newly
                // exported interface type needs its own branch here.
                throw new NotImplementedException();
            }

            string type = interfaceType.FullName;
            if (type == null)
            {
                throw new ArgumentException("Cannot serialize token with an empty type.", "type");
            }

            this.Type = type;
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets the no.
        /// JToken in constructor of <see cref="BimApiObject"/> messes up deserialization
        /// of the constructor, because it introduces a specific constructor requiring the JToken no parameter.
        /// It thus fails to set Type, which is serialized as a regular property.
        /// </summary>
        public object No
        {
            get
            {
                return this.no;
            }

            set
            {
                if (value is JObject jObject)
                {
                    this.no = jObject;
                }
                else
                {
                    this.no = value;
                }
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Throws when No is null, for example on a token made by the parameterless constructor
            // before No has been set.
            return this.No.ToString();
        }
    }
}
