// Stands in for the Advance Steel API's solid-modeller settings (host program's API, not rebuilt).
namespace Autodesk.AdvanceSteel.Modeler
{
    public class BodyContext
    {
        public enum eBodyContext { kNormal, kNormalBody, kBodyContextSTD }
    }
}
