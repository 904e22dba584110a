namespace SyneLin.OpenModel.Concrete
{
    /// <summary>National annex of the concrete code; None stands for the general one, and the country names callers spell two ways name one annex.</summary>
    public enum NationalAnnexCode
    {
        General,
        None = General,
        Czechia,
        Czech = Czechia,
        Slovak,
        Singapore,
        Dutch,
        Austrian,
        Belgian,
        German,
        Polish,
        Poland = Polish,
        British,
        Croatia,
        Finland,
        Hungary,
        Norway,
        Romania,
        Sweden,
        Ukraine,
    }
}
