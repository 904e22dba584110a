/*
 * Carries two result lists, one of loads with their extremes and one of the load effect data
 * behind those extremes.
 */
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.LoadExtremes
{
    public class LEXResults
    {
        /// <summary>
        /// Both lists start empty so callers can add to them at once, though the public setters can
        /// still replace either one, null included.
        /// </summary>
        public LEXResults()
        {
            Loads_TheirExtremes = new List<Load_ItsExtremes>();
            LoadEffectsDoingExtremes = new List<ConModeler.ConnectionPlugIn.LoadEffectData>();
        }

        public List<Load_ItsExtremes> Loads_TheirExtremes { get; set; }
        public List<ConModeler.ConnectionPlugIn.LoadEffectData> LoadEffectsDoingExtremes { get; set; }
    }
}
