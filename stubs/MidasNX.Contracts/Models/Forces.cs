// Stands in for the MIDAS NX API's result table request and answer (host program's API, not rebuilt).
using System.Collections.Generic;

namespace MidasNX.Contracts.Models
{
    public enum TableTypeEnum
    {
        GENERAL_BEAM,
        TRUSS,
    }

    public class ForceRequest
    {
        public ForceRequestOverview Argument { get; set; }
    }

    public class ForceRequestOverview
    {
        public ForceRequestOverview(TableTypeEnum tableType)
        {
            TABLE_TYPE = tableType;
        }

        public TableTypeEnum TABLE_TYPE { get; set; }

        public List<string> LOAD_CASE_NAMES { get; set; } = new List<string>();

        public NodeElems NODE_ELEMS { get; set; }
    }

    /// <summary>The element ids a table is asked for.</summary>
    public class NodeElems
    {
        public NodeElems(string[] keys)
        {
            KEYS = keys;
        }

        public string[] KEYS { get; set; }
    }

    /// <summary>A result table: one row a dictionary of column name to value text.</summary>
    public class ForceTable
    {
        public List<Dictionary<string, string>> Data { get; set; } = new List<Dictionary<string, string>>();
    }
}
