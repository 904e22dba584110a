/*
 * Work plane whose origin node is not stored but fetched through Get from OriginNo each time
 * Origin is read.
 */
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;

namespace Singletons
{
    internal class WorkPlaneElement : PrideZa.BimApiLink.BimApi.IdeaWorkPlane
    {
        public WorkPlaneElement(string source) : base(source)
        {
        }

        public override IIdeaNode Origin => Get<IIdeaNode>(OriginNo);

        public string OriginNo { get; set; }
    }
}
