namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// Structural is 0, so an unset value means a structural plate.
    /// </summary>
    [Serializable]
    public enum PlateType : int
    {
        Structural = 0,

        // something like  feak plate or rebound solid in outline to create cylindrical or other types of holes
        Negative = 1,

        UncoiledBasePlate = 2,
    }
}
