namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Edition of the Canadian steel code CSA S16 (with its supplement) a project is checked to.
    /// </summary>
    public enum CanadianCodeEdition
    {
        CSA_S16_2014_C1_2016,
        CSA_S16_2019_C1_2021,
    }
}
