using System.Runtime.CompilerServices;

namespace GALVENO.ResultsLORDEREL
{
    /// <summary>
    /// Seek FEM Element 1D.
    /// </summary>
    public struct FileSeekFemElem1D
    {
        /// <summary>
        /// Number section
        /// </summary>
        public int NumSection;
        /// <summary>
        /// Seek
        /// </summary>
        public int Seek;
    }

    /// <summary>
    /// It tells us which action should be concluded after the calculation.
    /// </summary>
    internal enum UpdateAction
    {
        /// <summary>
        /// System will calculate deformation.
        /// </summary>
        Deformation,
        /// <summary>
        /// System will calculate forces.
        /// </summary>
        Forces
    }
}
