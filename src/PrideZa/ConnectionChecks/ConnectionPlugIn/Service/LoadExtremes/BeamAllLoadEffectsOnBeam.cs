/*
 * Holds, for one named beam and a load effect position, each load effect with its internal forces
 * and a flag marking whether that entry is an extreme.
 */
using ConModeler.ConnectionPlugIn;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.LoadExtremes
{
    public class BeamAllLoadEffectsOnBeam
    {
        public string BeamName { get; set; }

        /// <summary>
        /// Copy of the instance data for beam
        /// </summary>
        public BeamData BeamInstance { get; set; }

        public LoadEffectPostion LoadEffectPostion { get; set; }

        public List<(LoadEffectData loadEffect, InternalForcesData value, bool isExtreme)> LoadEffectsOnBeam { get; set; }
    }
}
