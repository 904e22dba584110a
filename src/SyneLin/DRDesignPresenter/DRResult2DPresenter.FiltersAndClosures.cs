/*
 * Small holder classes inside the presenter keep a target value and expose a predicate or point
 * mapping for use in lookups and projections. Most predicates take one entry of a scene-to-parts
 * dictionary and report whether that scene's set of 2D member parts holds the target part. Others
 * match parts by name, result elements by element number, nodes by id, ULS diagrams by sub-element
 * instance, or an index by value. The matrix holders map a 3D point through a 2D affine matrix,
 * changing only X and Y. The target field must be assigned before the method runs, and a null
 * target is not handled.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

using Matrix = System.Windows.Media.Matrix;
using Point = System.Windows.Point;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        private sealed partial class NodeArrowScope
        {
            /// <summary>
            /// Tells whether this scene's part set holds Member, so the scene that draws the member
            /// can be picked out of the dictionary.
            /// </summary>
            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                // Membership goes through HashSet.Contains, so it follows the set's comparer
                // rather than a scan by name.
                return pair.Value.Contains(Member);
            }
        }

        private sealed class MemberPartMatcher
        {
            public MemberPart TargetPart;

            /// <summary>
            /// Matches by name, so a different part instance with the same name also counts as a
            /// match.
            /// </summary>
            internal bool MatchesTargetPart(MemberPart2D part)
            {
                // String == compares ordinally and is case-sensitive, so "B1" does not match "b1";
                // a null TargetPart throws here.
                return part.Name == TargetPart.Name;
            }
        }

        private sealed class ScenePartFilter
        {
            public MemberPart2D TargetPart;

            /// <summary>
            /// A scene with an empty part set never matches.
            /// </summary>
            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class MemberFilter
        {
            public MemberPart2D TargetPart;

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class ElementFilter
        {
            public MemberPart2D TargetPart;

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class NodeContext
        {
            /// <summary>
            /// Holds the index being looked for; until it is set it is zero, so only index 0 would
            /// match.
            /// </summary>
            public int TargetIndex;

            /// <summary>
            /// Plain integer equality, for finding a position in a sequence of indices.
            /// </summary>
            internal bool MatchesTargetIndex(int index)
            {
                return index == TargetIndex;
            }
        }

        private sealed class PartScanClosureA
        {
            public MemberPart2D TargetPart;

            /// <summary>
            /// Finds the scene entry whose part set holds the target part; for first-match lookups,
            /// a part held by several scenes gives the first one reached.
            /// </summary>
            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class PartScanClosureB
        {
            public MemberPart2D TargetPart;

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class PartScanClosureC
        {
            public MemberPart2D TargetPart;

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class PartScanClosureD
        {
            public MemberPart2D TargetPart;

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class PartScanClosureE
        {
            public MemberPart2D TargetPart;

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class MatrixPointTransformer
        {
            /// <summary>
            /// Matrix is a struct, so this field keeps its own copy of the transform that was
            /// assigned.
            /// </summary>
            public Matrix Transform;

            /// <summary>
            /// Applies the affine map x' = M11·x + M21·y + OffsetX and y' = M12·x + M22·y +
            /// OffsetY; with only OffsetX = 5 and OffsetY = −2 set, (1, 2, 7) becomes (6, 0, 7).
            /// </summary>
            internal IPoint3D Transform2(IPoint3D point)
            {
                Point transformed = Transform.Transform(new Point(point.X, point.Y));
                // Z is carried over unchanged, so depth is kept while the plane coordinates move.
                return new Point3D(transformed.X, transformed.Y, point.Z);
            }
        }

        private sealed class UlsScenePartFilter
        {
            public MemberPart2D TargetPart;

            /// <summary>
            /// Picks out the ULS diagram built for the same sub-element object as the target part.
            /// </summary>
            internal bool IsTargetUls(MaterialDiagramConcreteULS uls)
            {
                // ReferenceEquals needs the very same instance, not an equal copy; if both
                // sub-elements are null it returns true.
                return ReferenceEquals(uls.SubElement, TargetPart.SubElement);
            }

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class ResultElementFilter
        {
            public ResultElement2D TargetElement;

            internal bool MatchesTargetElement(ResultElement2D element)
            {
                // Identifies results by element number, so two result objects for the same element
                // match even if they are distinct instances.
                return element.Element.ElementNumber == TargetElement.Element.ElementNumber;
            }
        }

        private sealed class ResultNodeFilter
        {
            public ResultElement2DNode TargetNode;

            internal bool MatchesTargetNode(ResultElement2DNode node)
            {
                // Nodes match on Id alone; a null TargetNode or node throws rather than returning
                // false.
                return node.Id == TargetNode.Id;
            }
        }

        private sealed class MatrixPointMapper
        {
            public Matrix Transform2;

            /// <summary>
            /// Same mapping as the other matrix holders: the point's X and Y go through the matrix
            /// and Z is kept.
            /// </summary>
            internal IPoint3D Transform(IPoint3D point)
            {
                Point transformed = Transform2.Transform(new Point(point.X, point.Y));
                return new Point3D(transformed.X, transformed.Y, point.Z);
            }
        }

        private sealed class UlsSceneFilter
        {
            public MemberPart2D TargetPart;

            internal bool IsTargetUls(MaterialDiagramConcreteULS uls)
            {
                // Identity test on the sub-element; a null TargetPart throws before the
                // comparison.
                return ReferenceEquals(uls.SubElement, TargetPart.SubElement);
            }

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class MatrixPointProjector
        {
            public Matrix Transform;

            internal IPoint3D Transform2(IPoint3D point)
            {
                // The 2D point is built only from X and Y, so the matrix cannot mix Z into the
                // result.
                Point transformed = Transform.Transform(new Point(point.X, point.Y));
                return new Point3D(transformed.X, transformed.Y, point.Z);
            }
        }

        private sealed class UlsPartSceneFilter
        {
            public MemberPart2D TargetPart;

            internal bool IsTargetUls(MaterialDiagramConcreteULS uls)
            {
                // Compares object identity, so a rebuilt sub-element with equal data is not
                // matched.
                return ReferenceEquals(uls.SubElement, TargetPart.SubElement);
            }

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class TransformContext
        {
            public Matrix Transform;

            internal IPoint3D Transform2(IPoint3D point)
            {
                // A rotation matrix turns the point about the origin; rotating (1, 0, 3) by 90°
                // gives (0, 1, 3).
                Point transformed = Transform.Transform(new Point(point.X, point.Y));
                return new Point3D(transformed.X, transformed.Y, point.Z);
            }
        }

        private sealed class MatrixPointTranslator
        {
            public Matrix Transform2;

            internal IPoint3D Transform(IPoint3D point)
            {
                // With a pure translation matrix this shifts the point by OffsetX and OffsetY;
                // only the offset terms act.
                Point transformed = Transform2.Transform(new Point(point.X, point.Y));
                return new Point3D(transformed.X, transformed.Y, point.Z);
            }
        }

        private sealed class ScenePartPairFilter
        {
            public MemberPart2D TargetPart;

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                // The result depends on the hash and equality that the part set uses for
                // MemberPart2D.
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class TransformContext2
        {
            public Matrix Transform2;

            internal IPoint3D Transform(IPoint3D point)
            {
                // With the identity matrix, X and Y come back unchanged.
                Point transformed = Transform2.Transform(new Point(point.X, point.Y));
                return new Point3D(transformed.X, transformed.Y, point.Z);
            }
        }

        private sealed class MemberPartFilter
        {
            public MemberPart2D TargetPart;

            internal bool ContainsTargetPart(KeyValuePair<Scene2D, HashSet<MemberPart2D>> pair)
            {
                // Returns false for a scene whose set does not hold the part, including a scene
                // with an empty set.
                return pair.Value.Contains(TargetPart);
            }
        }

        private sealed class MatrixPointScaler
        {
            public Matrix Transform;

            internal IPoint3D Transform2(IPoint3D point)
            {
                // With M11 = M22 = 2 and no offset, (1, 3, 4) becomes (2, 6, 4); Z is not scaled.
                Point transformed = Transform.Transform(new Point(point.X, point.Y));
                return new Point3D(transformed.X, transformed.Y, point.Z);
            }
        }

        private sealed class MatrixPointShifter
        {
            public Matrix Transform;

            internal IPoint3D Transform2(IPoint3D point)
            {
                // With OffsetX = 10, (0, 0, 5) becomes (10, 0, 5); any scale terms in the matrix
                // act before the offset is added.
                Point transformed = Transform.Transform(new Point(point.X, point.Y));
                return new Point3D(transformed.X, transformed.Y, point.Z);
            }
        }
    }
}
