namespace SyneLin.Templates
{
    /// <summary>A request for templates of one kind, passed to the template manager as a filter.</summary>
    public interface ITemplateRequest
    {
    }
}
