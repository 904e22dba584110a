/*
 * Declares three sealed classes, each with a static readonly field typed as the declaring class;
 * no initializer or static constructor assigns these fields, so each reads null.
 */
using System.Xml.XPath;

namespace PrideZa.SMember
{
    internal sealed class AssistantSerializer
    {
        internal static readonly AssistantSerializer reasonCache;
    }

    internal sealed class AssistantSerializerImageSerializer
    {
        protected internal static readonly AssistantSerializerImageSerializer reasonCache;
    }

    internal sealed class AssistantSerializerWindowDictionary
    {
        protected internal static readonly AssistantSerializerWindowDictionary reasonCache;
    }
}
