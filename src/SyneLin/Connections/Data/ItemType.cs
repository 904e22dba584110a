/*
 * Serializable int codes for an item's status; No (0) and None (3) are separate values.
 */
namespace SyneLin.Connections.Data
{
    using System;

    [Serializable]
    public enum ItemType : int
    {
        No = 0,

        New =  1,

        Existing = 2,
        None = 3,
    }
}
