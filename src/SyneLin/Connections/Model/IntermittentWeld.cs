using System;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;
using Vector3D = CI.Geometry3D.Vector3D;

namespace SyneLin.Connections.Model
	{
	
	  /// <summary>
	  /// Class of IntermittentWeld.
	  /// </summary>
	  public class IntermittentWeld : Weld, IIntermittentWeld
		{


		/// <summary>
		/// Gets the beginning offset of the segment.
		/// </summary>
		public double BeginOffset
			{
			get
				{
				// Every parameter reads 0 when CutMaker is not an IWeldDataParam, which leaves the
				// weld continuous and untrimmed.
				IWeldDataParam weldParam = CutMaker as IWeldDataParam;
				if (weldParam != null)
					{
					return weldParam.BeginOffset;
					}
				return 0;
				}
			}


		/// <summary>
		/// Gets the ending offset of the segment.
		/// </summary>
		public double EndOffset
			{
			get
				{
				IWeldDataParam weldParam = CutMaker as IWeldDataParam;
				if (weldParam != null)
					{
					return weldParam.EndOffset;
					}
				return 0;
				}
			}


		/// <summary>
		/// Gets the length of the gap of the segment.
		/// </summary>
		public double GapLength
			{
			get
				{
				IWeldDataParam weldParam = CutMaker as IWeldDataParam;
				if (weldParam != null)
					{
					return weldParam.IntermittentGap;
					}
				return 0;
				}
			}


		/// <summary>
		/// Gets the length of the weld of the segment.
		/// </summary>
		public double WeldLength
			{
			get
				{
				IWeldDataParam weldParam = CutMaker as IWeldDataParam;
				if (weldParam != null)
					{
					return weldParam.IntermittentLength;
					}
				return 0;
				}
			}

		/// <summary>
		/// The geometry is built once, on first access. Later changes to offsets, lengths or parts
		/// do not reach the cached result.
		/// </summary>
		private Lazy<IWeldGeometry> intermittentSegmentsInternal;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="part1"></param>
		/// <param name="part2"></param>
		public IntermittentWeld(IWeldable part1, IWeldable part2) : base(part1, part2)
			{
			Initialize();
			}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="other"></param>
		internal IntermittentWeld(IIntermittentWeld other) : base(other)
			{
			Initialize();
			}

		private void Initialize()
			{
			intermittentSegmentsInternal = new Lazy<IWeldGeometry>(IntermittentSegmentsInternal);
			}

		/// <summary>
		/// Trims both ends first, then cuts both center lines into runs of WeldLength separated by
		/// GapLength. Both lines are cut with the same vectors so they stay in step.
		/// </summary>
		private IWeldGeometry IntermittentSegmentsInternal()
			{
			PolyLine3D weldCenterLine1 = CreateGeometry.TranslatePolyLine(Parts.Item1);
			PolyLine3D weldCenterLine2 = CreateGeometry.TranslatePolyLine(Parts.Item2);

			//	Offset from the beginning

			double beginOffset = this.BeginOffset;

			// The begin and end shift vectors are built from mirrored start and end points, so one
			// sign moves both ends the same way relative to the line. Line 2 is moved by line 1's
			// vector.
			if (!MathTolerance.IsZero(beginOffset, 1e-9))
				{
				Vector3D vector = new Vector3D(
					weldCenterLine1[0].EndPoint,
					weldCenterLine1[0].StartPoint
					);

				// Translate takes the WPF vector type, hence the cast.
				MediaVector3D shift = (MediaVector3D)vector.Normalize * beginOffset;

				CreateGeometry.Translate(weldCenterLine1[0].StartPoint, ref shift);
				CreateGeometry.Translate(weldCenterLine2[0].StartPoint, ref shift);

				}

			//	Offset from the ends
			double endOffset = this.EndOffset;

			if (!MathTolerance.IsZero(endOffset, 1e-9))
				{
				ISegment3D lastSegment = weldCenterLine1.Segments.Last();
				Vector3D vector = new Vector3D(
					lastSegment.StartPoint,
					lastSegment.EndPoint
				);

				MediaVector3D shift = (MediaVector3D)vector.Normalize * endOffset;

				CreateGeometry.Translate(lastSegment.EndPoint, ref shift);
				CreateGeometry.Translate(weldCenterLine2.Segments.Last().EndPoint, ref shift);
				}


			//	Split the lines into weld segments

			double weldLength = Math.Abs(this.WeldLength);

			// A zero weld length keeps the trimmed lines as one continuous run.
			if (!MathTolerance.IsZero(weldLength, 1e-9))
				{
				double gapLength = Math.Abs(this.GapLength);

				// A zero gap defaults to the weld length, giving equal runs and gaps.
				if (MathTolerance.IsZero(gapLength, 1e-9))
					{
					gapLength = weldLength;
					}

				double totalLength = weldCenterLine1.GetLength();

				// Lines no longer than one run are left whole.
				if (MathTolerance.IsGreater(totalLength, weldLength, 1e-10))
					{
					// End points are captured before the lines are cleared, because the last run
					// is clipped to them.
					IPoint3D runStart1 = weldCenterLine1[0].StartPoint;
					IPoint3D runStart2 = weldCenterLine2[0].StartPoint;

					IPoint3D lastPoint1 = weldCenterLine1.Segments.Last().EndPoint;
					IPoint3D lastPoint2 = weldCenterLine2.Segments.Last().EndPoint;

					Vector3D vector1 = new Vector3D(weldCenterLine1[0].EndPoint, weldCenterLine1[0].StartPoint);

					// Every run follows the direction of the first segment of line 1.
					Vector3D direction = vector1.Normalize;

					Vector3D runVector = direction * weldLength;

					Vector3D gapVector = direction * gapLength;

					weldCenterLine1.Clear();
					weldCenterLine2.Clear();

					double currentLength = 0;
					// For example, length 75, weld 30 and gap 20 give runs 0–30 and 50–75. The
					// second run is clipped because 80 passes 75.
					while (MathTolerance.IsLess(currentLength, totalLength, 1e-10))
						{
						LineSegment3D runSegment1 = new LineSegment3D(runStart1, runStart1 + runVector);
						LineSegment3D runSegment2 = new LineSegment3D(runStart2, runStart2 + runVector);

						weldCenterLine1.Add(runSegment1);
						weldCenterLine2.Add(runSegment2);

						currentLength += weldLength;

						if (MathTolerance.IsGreaterOrEqual(currentLength, totalLength, 1e-10))
							{
							//	Shorten the last segment to the end of the line
							runSegment1.End = lastPoint1;
							runSegment2.End = lastPoint2;
							}

						runStart1 = runSegment1.End + gapVector;
						runStart2 = runSegment2.End + gapVector;

						currentLength += gapLength;
						}
					}
				}


			WeldGeometry weldGeom = new WeldGeometry();

			weldGeom.CenterLine1 = weldCenterLine1;
			weldGeom.CenterLine2 = weldCenterLine2;

			weldGeom.Thickness = Parts.Thickness;
			return weldGeom;
			}

		/// <summary>
		/// Clone method for general IWeld
		/// </summary>
		/// <returns></returns>
		public override IWeld Clone()
			{
			return new IntermittentWeld(this);
			}

		/// <summary>
		/// Gets the intermittent segments of the weld.
		/// </summary>
		/// <returns></returns>
		public IWeldGeometry GetIntermittentSegments()
			{
			return intermittentSegmentsInternal.Value;
			}



		/// <summary>
		/// Gets the type of the weld marked as intermittent.
		/// </summary>
		public WeldTypeCode WeldType
			{
			// The intermittent flag is always added to the base type, and assigned values are
			// ignored.
			get { return base.WeldType | WeldTypeCode.IntermittentWeld; }
			set
				{
			
				}
			}
		}
	}
