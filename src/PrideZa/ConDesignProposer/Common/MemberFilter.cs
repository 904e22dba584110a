namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>A member chosen to take part in a connection model built for the design proposer.</summary>
    public class MemberFilter
    {
    }
}
