using System;

namespace GALVENO.Results
{
	public partial class SolverK2Files : IDisposable
	{
	}

    /// <summary>
    /// Pairs a zero-based load case index with the factor its forces are multiplied by when
    /// combining results.
    /// </summary>
    public class LoadCaseCoefficient
    {
        public int IndexLoadCase;                           // Index of loadcase starting from 0
        public float Coefficient;                           // Coefficient applied to loadcase forces

        /// <summary>
        /// Defaults give case 0 with coefficient 0, so an unset entry contributes nothing.
        /// </summary>
        public LoadCaseCoefficient()
        {
            IndexLoadCase = 0;
            Coefficient = 0.0f;
        }
    }
}
