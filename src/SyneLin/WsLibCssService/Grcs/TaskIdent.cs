namespace SyneLin.WsLibCssService.Grcs
{
    /// <summary>Tasks (pages) of the reinforced cross-section editor that a correction action names.</summary>
    public enum TaskIdent
    {
        grcsCovers,
        grcsReinforcement,
        grcsMemberCovers,
        grcsMemberReinforcement,
        grcsTendons,
        grcsStirrupSectionArea,
    }
}
