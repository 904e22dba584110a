/*
 * Fills in a default welding material on wizard settings when it is missing, choosing it from the
 * settings' design code, and returns the same instance for chaining.
 */
using SyneLin.OpenModel;
using SyneLin.WsLibCssService;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    public static class WizardSettingsExtensions
    {
        public static WizardSettings Validate(this WizardSettings settings)
        {
            if (settings != null)
            {
                // True when the material or its IdMprl is null, and either way a new object
                // replaces it.
                if (settings.DefaultWeldingMaterial?.IdMprl == null)
                {
                    settings.DefaultWeldingMaterial = new MaterialData()
                    {
                        IdMprl = MaterialMprlData.DefaultWeldingMaterial(settings.DesignCode)
                    };
                }
            }

            return settings;
        }
    }
}
