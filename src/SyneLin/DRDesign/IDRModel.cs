using System.Collections.Generic;
using GALVENO.Services.Setup;

namespace SyneLin.DRDesign
{
    public interface IDRModel
    {
        IList<IDRCalcCase> Cases { get; }

        /// <summary>The calculation setup of the model's design code (an Eurocode setup gives the safety factors).</summary>
        ICalculationSetup GetCalculationSetup();
    }
}
