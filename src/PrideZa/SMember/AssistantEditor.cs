/*
 * Three sealed classes, each holding a self-typed static readonly field; no initializer or static
 * constructor is declared, so every field keeps the default null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantEditorAspectSerializer
    {
        protected internal static readonly AssistantEditorAspectSerializer reasonCache;
    }

    internal sealed class AssistantEditorImageSerializer
    {
        protected internal static readonly AssistantEditorImageSerializer reasonCache;
    }

    internal sealed class AssistantEditorWindowDictionary
    {
        protected internal static readonly AssistantEditorWindowDictionary reasonCache;
    }
}
