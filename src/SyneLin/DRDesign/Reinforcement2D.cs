using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A reinforcement bar of a 2D design model: its line, diameter, material, cover and how its
    /// ends are anchored.
    /// </summary>
    public class Reinforcement2D : ModelBase
    {
        public IPolyLine2D PolyLine { get; set; }

        public double BarDiameter { get; set; }

        public DRMaterialReinforcement Material { get; set; }

        public double ConcreteCover { get; set; }

        /// <summary>Shortest bar length that is still made.</summary>
        public double MinimumRodStock { get; set; }

        public LongReinfEndType RightLongReinfEndType { get; set; }

        /// <summary>Y of the reference line the bar is offset from, and on which side.</summary>
        public double ReferenceY { get; set; }

        public bool IsLeftOffset { get; set; }

        /// <summary>Index of the script command and of the operation that made the bar.</summary>
        public int ScriptIndex { get; set; }

        public int OperationIndex { get; set; }

        /// <summary>Kind (order number) of the member part the bar lies in.</summary>
        public int Kind { get; set; }

        /// <summary>Number of the bar line the bar belongs to.</summary>
        public int LineNumber { get; set; }

        /// <summary>Object (role of the bar, ...) the caller tags the bar with.</summary>
        public object TagObject { get; private set; }

        public void SetTagObject(object tagObject)
        {
            TagObject = tagObject;
        }
    }
}
