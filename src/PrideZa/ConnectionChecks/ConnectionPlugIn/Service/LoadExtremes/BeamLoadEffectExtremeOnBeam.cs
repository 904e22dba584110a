using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.LoadExtremes
{
    /// <summary>
    /// The extreme load effect on one beam, with the case name, position and resulting value.
    /// </summary>
    public class BeamLoadEffectExtremeOnBeam
    {
        /// <summary>
        /// Beam name in 3D scene. Allows identification in connection. Beam name is unique
        /// </summary>
        public string BeamName { get; set; }

        /// <summary>
        /// Copy of the instance data for beam
        /// </summary>
        public BeamData BeamInstance { get; set; }

        /// <summary>
        /// Property contains load effect, position and result value
        /// </summary>
        public (string caseName, LoadEffectData loadEffect, LoadEffectPostion position, double value) LoadEffectExtremeOnBeam { get; set; }
    }
}
