/*
 * Adds no state or logic of its own, inheriting everything from Span while also implementing
 * ISpanGenerated.
 */
using System;

namespace StructuralModelTools.Creator
{
    public class SpanGenerated : GALVENO.StructModel.Structure.Span, GALVENO.StructModel.Structure.ISpanGenerated
    {
        /// <summary>
        /// Public parameterless constructor only runs the base Span constructor.
        /// </summary>
        public SpanGenerated()
        {
        }
    }
}
