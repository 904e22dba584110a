namespace SyneLin.Service.Steel.Calculations
{
    /// <summary>
    /// Contract for one steel check. PutCheckData supplies its inputs before SectionCheck is
    /// called. SectionCheck checks a single position on a member and adds any nonconformities it
    /// finds to the list the caller passes in.
    /// </summary>
    public interface ISteelCheck
    {
        /// <summary>
        /// Sets values required for calculation.
        /// </summary>
        /// <param name="data">Input data.</param>
        void PutCheckData(ISteelCheckData data);

        /// <summary>
        /// Gets result of the check on a given place.
        /// </summary>
        /// <param name="member">Beam.</param>
        /// <param name="indexOfPositionOnMember">Index of position on member.</param>
        /// <param name="position">Position.</param>
        /// <param name="forces">Forces.</param>
        /// <param name="taperedMemberCrossSectionCache">Cache of cross-section for tapered members.</param>
        /// <param name="nonconformities">filled nonconformities.</param>
        /// <param name="optimization">Determine if the optimization calculation is performed or not</param>
        /// <param name="cache">Cache for CssInformation</param>
        /// <returns>Check result.</returns>
        GALVENO.Results.Checks.IResultCheckBase SectionCheck(
            GALVENO.StructModel.Structure.IMember1D member,
            int indexOfPositionOnMember,
            double position,
            CI.Common.InternalForce forces,
            CI.ServiceTypes.CheckMember.ITaperedItemsManager<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> taperedMemberCrossSectionCache,
            System.Collections.Generic.IList<System.Tuple<CI.DataModel.IModelItem, System.Guid, GALVENO.Services.NonConformity.INonConformity>> nonconformities,
            bool optimization,
            GALVENO.Services.Common.ISynchronizedCache<string, object> cache);
    }

    /// <summary>
    /// Names the source of the parameters for the critical buckling moment Mcr. The members are
    /// codes and must be used as written. NotSpecified is the last member, so adding a source
    /// before it changes its underlying value.
    /// </summary>
    public enum McrParametersOrigin
    {
        EN1999I1,
        EN1999I2,
        EN1999I3,
        EN1999I4,
        NBND3D5,
        NBND4D6,
        NBND7D9,
        NBND8D10,
        EN1999I13I9,
        NotSpecified
    }
}
