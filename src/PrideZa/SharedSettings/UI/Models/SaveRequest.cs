/*
 * Request model made through its parameterless constructor; it declares no state.
 */
namespace PrideZa.SharedSettings.UI.Models
{
    public class SaveRequest
    {
        public SaveRequest()
        {
        }
    }
}
