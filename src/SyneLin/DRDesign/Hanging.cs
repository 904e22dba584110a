using System.Windows;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A hanging (suspension) reinforcement bar of a 2D design model.
    /// </summary>
    public class Hanging : Reinforcement2D
    {
        public int Index { get; set; }

        /// <summary>The second point of the marker drawn at the bar.</summary>
        public double SecondPointX { get; private set; }

        public double SecondPointY { get; private set; }

        public Point SecondPoint => new Point(SecondPointX, SecondPointY);

        public string ArrowStyle { get; private set; }

        public int Lockmark { get; private set; }

        public void SetSecondPointX(double x)
        {
            SecondPointX = x;
        }

        public void SetSecondPointY(double y)
        {
            SecondPointY = y;
        }

        public void SetArrowStyle(string arrowStyle)
        {
            ArrowStyle = arrowStyle;
        }

        public void SetLockmark(int lockmark)
        {
            Lockmark = lockmark;
        }
    }
}
