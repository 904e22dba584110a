using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	///	Topology punctum internal forces with attached DRDesign internal forces
	///	topolic structure
	/// </summary>
	public class TopologyDRDesignInternalForces
	{
		/// <summary>
		/// Public parameterless constructor required by XmlSerializer, which builds the object
		/// before filling its properties. Every property is written as an XML attribute, so each
		/// must stay a simple value such as a string, number or enum. PositionType is written by
		/// its enum member name, so renaming a member of InternalForcesPosType breaks files saved
		/// earlier. Unset strings stay null and their attributes are left out of the XML, while the
		/// numeric forces N, Vz, My and Position default to zero. A loaded record therefore cannot
		/// tell an absent force from a zero force. CalcCase, MasterComponent and MasterSupport are
		/// free strings, so two records may repeat the same combination.
		/// </summary>
		public TopologyDRDesignInternalForces() { }
		#region Properties
		/// <summary>
		/// Calculation case.
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public string CalcCase { get; set; }

		/// <summary>
		/// Master component
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public String MasterComponent { get; set; }

		/// <summary>
		/// Id of master component.
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public int MasterComponentId { get; set; }

		/// <summary>
		/// Axial force
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double N { get; set; }
		/// <summary>
		/// Shear force
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Vz { get; set; }
		/// <summary>
		/// Moment
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double My { get; set; }

		/// <summary>
		/// Position
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Position { get; set; }

		/// <summary>
		/// Id of master support node/line
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public String MasterSupport { get; set; }

		/// <summary>
		/// Type of the position.
		/// </summary>
		[XmlAttribute]
		[DataMember]
		public InternalForcesPosType PositionType { get; set; }
		#endregion
	} // end of class TopologyDRDesignInternalForces

	/// <summary>
	/// Diaphragm data.
	/// </summary>
	[DataContract()]
	public class TopologyDRDesignDiaphragm : TopologyDRDesignBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TopologyDRDesignDiaphragm"/> class.
		/// </summary>
		public TopologyDRDesignDiaphragm()
		{
		}

		#region Properties
		/// <summary>
		/// Shape code.
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public DiaphragmShapeCode ShapeCode { get; set; }

		/// <summary>
		/// Width
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Width { get; set; }
		/// <summary>
		/// Height
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Height { get; set; }
		/// <summary>
		/// Hole width Bu
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Bu { get; set; }
		/// <summary>
		/// Hole width Bu1
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Bu1 { get; set; }
		/// <summary>
		/// Hole width Bu2
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Bu2 { get; set; }
		/// <summary>
		/// Hole width Bu3
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Bu3 { get; set; }
		/// <summary>
		/// Circle width Bf
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Bf { get; set; }
		/// <summary>
		/// Circle width Bl
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Bl { get; set; }
		/// <summary>
		/// Wall width Bw
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Bw { get; set; }
		/// <summary>
		/// Wall width Bw1
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Bw1 { get; set; }
		/// <summary>
		/// Wall width Bw2
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Bw2 { get; set; }
		/// <summary>
		/// Hole height H1
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double H1 { get; set; }
		/// <summary>
		/// Hole height H2
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double H2 { get; set; }
		/// <summary>
		/// Circle height Hf1
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Hf1 { get; set; }
		/// <summary>
		/// Circle height Hf2
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Hf2 { get; set; }
		/// <summary>
		/// Circle height Hf3
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Hf3 { get; set; }
		/// <summary>
		/// Circle height Hf4
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Hf4 { get; set; }
		/// <summary>
		/// Hole diameter Tf1
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Tf1 { get; set; }
		/// <summary>
		/// Hole diameter Tf2
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Tf2 { get; set; }
		/// <summary>
		/// Master node for Diaphragm position
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public int MasterPoint { get; set; }
		/// <summary>
		/// Insert point for Diaphragm position
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public int InsertPoint { get; set; }
		/// <summary>
		/// X-coordinate of the shape point0
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double PositionX { get; set; }
		/// <summary>
		/// Z-coordinate of the shape point0
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double PositionZ { get; set; }
		/// <summary>
		/// Thickness
		/// </summary>
		[XmlAttribute()]
		[DataMember()]
		public double Thickness { get; set; }
		#endregion
	}

	/// <summary>
	/// Contains points for single reinforcement from user
	/// </summary>
	[DataContract]
	public class UserDiagramReinforcementData
	{
		/// <summary>
		/// Kept empty on purpose. DataContractSerializer does not call constructors when it
		/// deserializes, so any defaults set here would be missing from loaded objects and present
		/// only in ones built in code. Without assignments, Polyline starts null, CommandId starts
		/// as Guid.Empty, and OperatioId and both yield-point indices start at zero. An index of
		/// zero cannot be told apart from the first point of Polyline. Code reading
		/// YieldPointInxPressure or YieldPointInxTension should check that the index falls within
		/// the polyline's point count before using it. This class has no XmlSerializer attributes,
		/// so it is saved only through its data contract.
		/// </summary>
		public UserDiagramReinforcementData()
		{
		}

		/// <summary>
		/// Point of reinforcement in user function.
		/// </summary>
		[DataMember]
		public SyneLin.GeometricItems.Polyline Polyline { get; set; }

		/// <summary>
		/// Id of operation to set data to.
		/// </summary>
		[DataMember]
		public int OperatioId { get; set; }

		/// <summary>
		/// Unique identifier of the command.
		/// </summary>
		[DataMember]
		public Guid CommandId { get; set; }

		/// <summary>
		/// Point after yield point reached for pressure
		/// </summary>
		[DataMember]
		public int YieldPointInxPressure { get; set; }

		/// <summary>
		/// Point after yield point reached for tension
		/// </summary>
		[DataMember]
		public int YieldPointInxTension { get; set; }
	}
}
