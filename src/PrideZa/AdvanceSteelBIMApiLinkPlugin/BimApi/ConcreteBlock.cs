/*
 * Represents an imported concrete block that keeps its material only as a stored number, so every
 * read of Material resolves that number to a material through the base class Get lookup.
 */
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApiLink.Identifiers;
using PrideZa.Public;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin.BimApi
{
    public class ConcreteBlock : IdeaConcreteBlock
    {
        private string _materialNo;
        private readonly string _no;

        public ConcreteBlock(Identifier<IIdeaConcreteBlock> identifier) : base(identifier)
        {
        }

        public ConcreteBlock(string no) : base(no)
        {
            _no = no;
        }

        public override IIdeaMaterial Material => Get<IIdeaMaterial>(_materialNo);

        public string MaterialNo { get => _materialNo; set => _materialNo = value; }
        public string No => this._no;
    }
}
