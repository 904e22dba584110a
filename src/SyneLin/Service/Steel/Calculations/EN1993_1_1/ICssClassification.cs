namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    /// <summary>
    /// Class classification.
    /// </summary>
    public interface ICssClassification
    {
        /// <summary>
        /// Initialization method.
        /// </summary>
        /// <param name="forces">Internal forces.</param>
        /// <param name="css">Cross-section.</param>
        /// <param name="fy">Characteristic value of yield strength.</param>
        /// <param name="fireDesign">Fire situation.</param>
        void Initialization(CI.Analysis.IInternalForce forces, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, double fy, bool fireDesign);

        /// <summary>
        /// Gets a classification.
        /// </summary>
        /// <returns>The classification of given cross-section.</returns>
        int GetProfileClassification();

        /// <summary>
        /// Gets a calculation data for classification.
        /// </summary>
        /// <returns>The data of classification.</returns>
        System.Collections.Generic.IList<SteelEN1993Check.EN1993_1_1.ClassificationCalcData> GetProfileClassificationCalculationData();

        /// <summary>
        /// Gets a reduced section.
        /// </summary>
        void GetReducedSection();
    }
}
