namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Edition and design method (LRFD or ASD) of the American steel code of a project; each pair
    /// of one edition shares that edition's code references.
    /// </summary>
    public enum AmericanSubcode
    {
        Aisc10360LrfdAisc3132,
        Aisc10360AsdAisc3122,
        Aisc16360LrfdAisc3142,
        Aisc16360AsdAisc3142,
        Aisc22360LrfdAisc36022,
        Aisc22360AsdAisc36022,
    }
}
