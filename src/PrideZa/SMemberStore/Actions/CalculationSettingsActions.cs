/*
 * Defines a base for calculation-settings change actions whose text form is empty, plus one
 * concrete action that carries a CalculationSettings instance.
 */
using CI.Common.Store.Actions;
using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.SMemberStore.Actions
{
    public abstract class CalculationSettingsAction : IChangeModelAction
    {
        public override string ToString()
        {
            return string.Empty;
        }
    }

    public class ModifyCalculationSettingsAction : CalculationSettingsAction
    {
        private readonly CalculationSettings settings;

        public ModifyCalculationSettingsAction(CalculationSettings settings)
        {
            this.settings = settings;
        }

        public CalculationSettings Settings
        {
            get
            {
                return settings;
            }
        }
    }
}
