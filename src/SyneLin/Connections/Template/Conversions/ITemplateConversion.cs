namespace SyneLin.Connections.Template.Conversions
{
    /// <summary>One value of a connection template replaced by another when the template is applied.</summary>
    public interface ITemplateConversion
    {
        string OldValue { get; set; }

        string NewValue { get; set; }
    }
}
