/*
 * Stores a segment's begin and end points of type T, set at construction or later through
 * SetPoints. It also declares the two end-assignment operations that subclasses implement against
 * a ModelBase.
 */
using CI.CrossSection;
using System.Windows;
using CI.Geometry2D;

namespace Singletons
{
    internal abstract class SegmentBase<T>
    {
        protected T BegPoint { get; private set; }
        protected T EndPoint { get; private set; }

        /// <summary>
        /// Both points stay at default(T) until SetPoints is called.
        /// </summary>
        internal SegmentBase()
        {
        }

        internal SegmentBase(T begPoint, T endPoint)
        {
            BegPoint = begPoint;
            EndPoint = endPoint;
        }
        internal void SetPoints(T begPoint, T endPoint)
        {
            BegPoint = begPoint;
            EndPoint = endPoint;
        }
        /// <param name="model">İşlem yapılacak model</param>
        internal abstract void ApplyEnds(SyneLin.DRDesign.ModelBase model, bool continuousAtBegin, bool continuousAtEnd, bool ignorePoints);

        internal abstract void ApplyBarEnds(SyneLin.DRDesign.ModelBase model);
    }
}
