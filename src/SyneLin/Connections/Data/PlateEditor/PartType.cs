namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>Kind of plate a plate editor edits.</summary>
    public enum PartType
    {
        GussetPlate,
        GP = GussetPlate,
        Lid,
        Tongue,
        Plate,
    }
}
