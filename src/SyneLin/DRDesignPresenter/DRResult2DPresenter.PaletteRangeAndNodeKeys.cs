/*
 * Finds the colour-palette range for 2D member results and defines the keys and equality rules
 * used to group result nodes. For the Global palette, GetPaletteMinMax asks GetMinMax2D for
 * per-entry ranges. For CaseGlobal, it asks GetEnvelopeMinMax2D instead. NodeKey and KeyComparer,
 * and separately NodeComparer for ResultElement2DNode, treat two nodes as equal only when both Id
 * and IsNode match, so they can key dictionaries and distinct sets.
 */
#region 전처리문

using System.Collections.Generic;
using System.Windows.Media.TextFormatting;
using System.Linq;

using CI.Common;
using CI.BasicTypes.StructTypes;

using CI.GraphicModel;
using CI.GraphicModel.Geometries;
using CI.GraphicModel.Results;

using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Assembly;
using SyneLin.DRDesignCalculator.Element;
using SyneLin.DRDesignCalculator.DRDModel;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesign.Part;
using CI.VelsadexAdapter;
using SyneLin.DRDesign.Part._2D;
using CI.BasicTypes;
using CI.GraphicModel.Annotation;
using SyneLin.DRDesign.Part._3D;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Property;
using CI.Geometry2D;

#endregion 전처리문

namespace SyneLin.DRDesignPresenter
{
    #region DRResult2DPresenter - 2D 구조물 결과 전처리기 Class

    /// <summary>
    /// 2D 구조물 결과 전처리기 Class
    /// </summary>
    public static partial class DRResult2DPresenter
    {
        #region static void GetPaletteMinMax - 최소/최대값

        /// <summary>
        /// 최소/최대값을 구해 온다.
        /// </summary>
        /// <param name="palettetype">팔레트 형식</param>
        /// <param name="drresult">CSSResult(비선형 해석 시)</param>
        /// <param name="element">부재 응력 : 응력 / 전단 응력 / 용접 응력 / 전도 응력 / 용접 및 전단 응력 / 합성 응력 / 합성 및 용접 응력</param>
        /// <param name="valueType">응력값 타입</param>
        /// <param name="memberLst">2D 부재들</param>
        /// <param name="min">최소값</param>
        /// <param name="max">최대값</param>
        private static void GetPaletteMinMax(PaletteType palettetype, IDRDResultNonLinear drresult, Element2DValue element, Element2DValueType valueType, IEnumerable<MemberPart2D> memberLst, out double min, out double max)
        {
            DRDResult drdresult = drresult as DRDResult;
            // The infinities mark "no value found". With any other palette type both outputs come
            // back as these sentinels.
            max = double.NegativeInfinity;
            min = double.PositiveInfinity;
            if (palettetype == PaletteType.Global)
            {
                // Entries whose MinValue is still +∞ or MaxValue still −∞ carry no data. The Any
                // checks skip them, so empty or all-sentinel input leaves the sentinels in place.
                IEnumerable<MinMaxValue2D> minmax = GetMinMax2D(drresult, element, valueType, memberLst);
                if (minmax.Any(xx => xx.MinValue != double.PositiveInfinity))
                {
                    // Takes the first entry with a finite minimum, not the smallest across
                    // entries. For example, with entries {+∞, 3} and {2, 5}, min becomes 2 and max
                    // becomes 3.
                    min = minmax.First(xx => xx.MinValue != double.PositiveInfinity).MinValue;
                }
                if (minmax.Any(xx => xx.MaxValue != double.NegativeInfinity))
                {
                    max = minmax.First(xx => xx.MaxValue != double.NegativeInfinity).MaxValue;
                }
            }
            else if (palettetype == PaletteType.CaseGlobal)
            {
                // Same selection as the Global branch, but over an envelope, with the case index
                // passed as one less than the model's case count.
                IEnumerable<MinMaxValue2D> minmax = GetEnvelopeMinMax2D(drresult, element, valueType, memberLst, drresult.Model.Cases.Count - 1);
                if (minmax.Any(xx => xx.MinValue != double.PositiveInfinity))
                {
                    min = minmax.First(xx => xx.MinValue != double.PositiveInfinity).MinValue;
                }
                if (minmax.Any(xx => xx.MaxValue != double.NegativeInfinity))
                {
                    max = minmax.First(xx => xx.MaxValue != double.NegativeInfinity).MaxValue;
                }
            }
        }

        #endregion //static void GetPaletteMinMax - 최소/최대값

        #region class NodeKey - 절점 키

        /// <summary>
        /// 절점 키 (Id / 절점 여부)
        /// </summary>
        private class NodeKey
        {
            /// <summary>
            /// Id and IsNode are settable. Changing them on a key already stored in a hashed
            /// collection makes it unreachable there, because its hash no longer matches its
            /// bucket.
            /// </summary>
            private int nodeId;
            private bool isNode;

            public NodeKey(int id, bool isNode)
            {
                Id = id;
                IsNode = isNode;
            }

            public int Id
            {
                get { return nodeId; }
                set { nodeId = value; }
            }

            public bool IsNode
            {
                get { return isNode; }
                set { isNode = value; }
            }
        }

        #endregion //class NodeKey - 절점 키

        #region class KeyComparer - 절점 키 비교기

        /// <summary>
        /// 절점 키 비교기
        /// </summary>
        private class KeyComparer : IEqualityComparer<NodeKey>
        {
            public KeyComparer()
            {
            }

            public bool Equals(NodeKey x, NodeKey y)
            {
                // Both keys are read directly, so neither argument may be null.
                if (x.Id == y.Id)
                {
                    return x.IsNode == y.IsNode;
                }
                return false;
            }

            public int GetHashCode(NodeKey obj)
            {
                // Hashes on Id alone, so a node and a non-node with the same Id share a bucket.
                // Equals then tells them apart.
                return obj.Id;
            }
        }

        #endregion //class KeyComparer - 절점 키 비교기

        #region class NodeComparer - 결과 절점 비교기

        /// <summary>
        /// 2D 결과 절점 비교기
        /// </summary>
        private class NodeComparer : IEqualityComparer<ResultElement2DNode>
        {
            public NodeComparer()
            {
            }

            public bool Equals(ResultElement2DNode x, ResultElement2DNode y)
            {
                if (x.Id == y.Id)
                {
                    return x.IsNode == y.IsNode;
                }
                return false;
            }

            public int GetHashCode(ResultElement2DNode obj)
            {
                // Adds 2^30 when IsNode is false, which separates the two kinds in the hash. For
                // example, Id 5 hashes to 5 as a node and to 1073741829 otherwise.
                return obj.Id + (obj.IsNode ? 0 : 1073741824);
            }
        }

        #endregion //class NodeComparer - 결과 절점 비교기
    } //DRResult2DPresenter

    #endregion // DRResult2DPresenter - 2D 구조물 결과 전처리기 Class

} //SyneLin.DRDesignPresenter
