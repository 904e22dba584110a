/*
 * Names where a load effect is taken: member Begin or End.
 */
namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.LoadExtremes
{
    public enum LoadEffectPostion
    {
        Begin,

        End
    }
}
