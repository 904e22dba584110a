namespace SyneLin.DRDesignCalculator.Check
{
    public static partial class CheckValue2DTools
    {
        /// <summary>
        /// Key of a result point: the id of a mesh node (IsNode) or of a polygon point. Two keys with
        /// the same id and flag are equal, so a new key finds the entry stored under an earlier one.
        /// </summary>
        public struct NodeKey
        {
            public NodeKey(int id, bool isNode)
            {
                Id = id;
                IsNode = isNode;
            }

            public int Id { get; }

            public bool IsNode { get; }
        }
    }
}
