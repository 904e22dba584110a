/*
 * Settings codes whose twelve members take the integer values 0 to 11 in declaration order.
 */
namespace PrideZa.SharedSettings.UI.Models
{
    public enum Codes
    {
        EU,
        US, 
        Canada,
        Australia,
        Russia,
        China,
        India,
        HongKong,
        EU_Concrete,
        US_Concrete,
        SIA,
        GFRP,
    }
}
