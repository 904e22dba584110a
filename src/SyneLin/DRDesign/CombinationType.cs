namespace SyneLin.DRDesign
{
    /// <summary>
    /// Combination a detail design result belongs to: the limit states and their situations, the
    /// design ULS, envelope and extreme results, and the check combinations (Check through
    /// CriticalCrackW, kept together in this order).
    /// </summary>
    public enum CombinationType
    {
        ULS,
        SLS,
        SLSCharacteristic,
        QuasiPermanent,
        FrequentQuasiPermanent,
        LimitCharacteristic,
        DesignUls,
        Envelope,
        Extreme,
        Check,
        CriticalCrackW,
    }
}
