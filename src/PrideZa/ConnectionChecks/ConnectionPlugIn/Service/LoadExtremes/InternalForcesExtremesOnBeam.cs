namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.LoadExtremes
{
    /// <summary>
    /// Describes internal force extreme in beam
    /// </summary>
    public enum InternalForcesExtremesOnBeam
    {
        /// <summary>
        /// Normal force N in begining of beam
        /// </summary>
        N_positive_max,
        /// <summary>
        /// Normal force N in begining of beam
        /// </summary>
        N_negative_max,
        /// <summary>
        /// y-axis shear  at begining of beam
        /// </summary>
        Vy_positive_max,
        /// <summary>
        /// y-axis shear at begining of beam
        /// </summary>
        Vy_negative_max,
        /// <summary>
        /// z-axis shear at begining of beam
        /// </summary>
        Vz_positive_max,
        /// <summary>
        /// z-axis shear at begining of beam
        /// </summary>
        Vz_negative_max,
        /// <summary>
        /// Torsion moment in begining of beam 
        /// </summary>
        Mx_positive_max,
        /// <summary>
        /// Torsion moment in begining of beam 
        /// </summary>
        Mx_negative_max,
        /// <summary>
        /// y-axis bending moment in begining of beam
        /// </summary>
        My_positive_max,
        /// <summary>
        /// y-axis bending moment in  begining of beam
        /// </summary>
        My_negative_max,
        /// <summary>
        /// z-axis bending moment  at begining of beam 
        /// </summary>
        Mz_positive_max,
        /// <summary>
        /// z-axis bending moment  at begining of beam 
        /// </summary>
        Mz_negative_max,

        /// <summary>
        /// Vector Max Bending Moment resultant My-Mz
        /// </summary>
        BendingMomentResultant_My_Mz,
        /// <summary>
        /// Vector Max Shear Force resultant Vy-Vz
        /// </summary>
        ShearForceResultant_Vy_Vz,
        /// <summary>
        /// Postive Normal Force with moments N-My-Mz (y,z cross-section)
        /// </summary>
        PositiveNormalResultant_N_My_Mz,
        /// <summary>
        /// Negative Normal Force with moments N-My-Mz (y,z cross-section)
        /// </summary>
        NegativeNormalResultant_N_My_Mz,
        /// <summary>
        /// Vector Max Shear Force Resultant Mx-Vy-Vz
        /// </summary>
        ShearResultant_Vy_Vz_Mx,

        /// <summary>
        /// Vector Max Total Resultant N-Vy-Vz-Mx-My-Mz
        /// </summary>
        TotalResultant_N_Vy_Vz_Mx_My_Mz,
        /// <summary>
        /// Positive Normal Resultant N-My-Mz for outer stress
        /// </summary>
        PositiveOuterFibreStressResultant_N_My_Mz,
        /// <summary>
        /// Negative Normal Resultant N-My-Mz for outer stress
        /// </summary>
        NegativeOuterFibreStressResultant_N_My_Mz,
    }
}
