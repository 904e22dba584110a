using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A member entering the connection: a compound part (its plates, welds, rebars and solids are
	/// kept by <see cref="CompoundConnectionPart"/>) placed by its LCS and reference line, with
	/// the cross-section, cuts, stub and force settings of the member.
	/// </summary>
	public class ConnectedBeam : CompoundConnectionPart, IConnectedBeam, INotifyPropertyChanged
	{
		private IPolyLine3D referenceLine;
		private IPoint3D connectionPoint;
		private StraightLine? toConnectionDir;
		private IBeamSegmentStub stub;
		private IBeamProperties beamProperties;

		/// <summary>
		/// A beam whose part factory works with the given connection factory (null: a temporary
		/// beam that is no item of a model, e.g. a plate wrapped as a member for cutting).
		/// </summary>
		public ConnectedBeam(ConnectionFactory connectionFactory)
			: base(connectionFactory)
		{
			Cuts = new List<ICut>();
			SupportedEdges = new List<SupportedEdge>();
		}

		/// <summary>
		/// A new beam of the model with the beam id <paramref name="id"/>, made by the operation the
		/// script context is running: it takes the operation's id and the next part number of that
		/// operation (the part code PartByOperationId looks for).
		/// </summary>
		public ConnectedBeam(int id, IScriptExecutionContext context)
			: this(null)
		{
			Id = id;
			OperationId = context.CurrentOperationId;
			OperationSubId = context.GetPartId();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IMatrix44 LCS { get; set; }

		public ICrossSection CrossSection { get; set; }

		/// <summary>
		/// The first material of the cross-section (the one the member's plates are made of); for
		/// a member without a cross-section, the material of its first plate.
		/// </summary>
		public IMaterial Material
		{
			get
			{
				ICssComponent component = CrossSection?.Components.Items.FirstOrDefault();
				if (component != null)
				{
					return component.Material;
				}

				return Plates?.Values.FirstOrDefault()?.Material;
			}
		}

		public IPoint3D ConnectionPoint
		{
			get { return connectionPoint; }
			set
			{
				connectionPoint = value;
				toConnectionDir = null;
			}
		}

		public IPolyLine3D ReferenceLine
		{
			get { return referenceLine; }
			set
			{
				referenceLine = value;
				toConnectionDir = null;
			}
		}

		/// <summary>
		/// Relative position of the connection on the reference line (0 its start, 0.5 its middle,
		/// 1 its end), as the assigned beam properties give it (InsertPointOnRefLine); 0 when none
		/// are assigned.
		/// </summary>
		public double PositionOnRefLine => beamProperties?.InsertPointOnRefLine ?? 0.0;

		public double CalculatedPinPosition { get; set; }

		public IList<ICut> Cuts { get; }

		public IBeamSegmentStub Stub => stub;

		public IList<SupportedEdge> SupportedEdges { get; set; }

		public ICircumscribedBox BoundingBoxInLcs { get; set; }

		/// <summary>
		/// The end behaviour of the assigned beam properties (SegmentEndBehavior); no restraint
		/// flags when none are assigned.
		/// </summary>
		public BeamSegmentEndFlags StaticBehavior => beamProperties?.SegmentEndBehavior ?? BeamSegmentEndFlags.None;

		public bool IsBearingMember { get; set; }

		public string OriginalModelId { get; set; }

		public BeamType BeamType { get; set; }

		public ForcesIn ForcesIn { get; set; }

		public double ForcesAbsPosition { get; set; }

		public bool IsAutomaticLength { get; set; }

		/// <summary>
		/// The line along the reference line pointing to the connection: through the far end of the
		/// reference line, directed to the end that meets the connection. That end is the one nearer
		/// the connection point; without a connection point, the end when the connection lies past
		/// the middle of the line (PositionOnRefLine), else the start. The line is kept until the
		/// reference line or the connection point is replaced, or <see cref="ResetDirection"/>.
		/// </summary>
		public StraightLine GetToConnectionDir()
		{
			if (toConnectionDir == null)
			{
				ResetDirection();
			}

			return toConnectionDir.Value;
		}

		/// <summary>
		/// Works the direction to the connection out again from the current reference line (e.g.
		/// after its points were moved in place).
		/// </summary>
		public void ResetDirection()
		{
			IPoint3D start = ReferenceLine[0].StartPoint;
			IPoint3D end = ReferenceLine[ReferenceLine.Count - 1].EndPoint;
			bool towardsEnd = ConnectionPoint != null
				? end.Distance(ConnectionPoint) < start.Distance(ConnectionPoint)
				: PositionOnRefLine > 0.5;
			toConnectionDir = towardsEnd
				? StraightLine.CreateStraightLineFromPoints(start, end)
				: StraightLine.CreateStraightLineFromPoints(end, start);
		}

		/// <summary>
		/// The placement and analysis properties the beam was made from (AssignBeamProperties).
		/// </summary>
		public IBeamProperties GetBeamProperties() => beamProperties;

		/// <summary>
		/// Keeps the properties the beam is made from; PositionOnRefLine and StaticBehavior are read
		/// from them.
		/// </summary>
		public void AssignBeamProperties(IBeamProperties beamProperties)
		{
			this.beamProperties = beamProperties;
			toConnectionDir = null;
		}

		public void SetStub(IBeamSegmentStub stub)
		{
			this.stub = stub;
		}

		/// <summary>
		/// Tells the listeners that a property changed; with no name, that the beam as a whole
		/// changed (e.g. its plates and axes were rotated in place).
		/// </summary>
		public void OnPropertyChanged(string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
