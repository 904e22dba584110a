using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// Only properties marked DataMember are serialized, so a new setting needs that attribute to
	/// be saved.
	/// </summary>
	[DataContract]
	public class ReinforcementSetupData
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ReinforcementSetupData"/> class.
		/// </summary>
		public ReinforcementSetupData()
		{
			// DataContractSerializer does not run this constructor when deserializing, so members
			// missing from stored data come back as false, zero or the first enum value rather
			// than these defaults.
			ActualTypeIdent = TypeIdent.grEdge;
			DimLineBarsTypes = DimLineBarsTypes.Standard;
			DesingReinfInTemplate = false;
			AllEdgesCover = false;
			DrawReinforcement = true;
			// Drawing, cover line, dimension lines and detailed stirrups are on for new settings;
			// template design and all-edges cover start off.
			DrawCoverLine = true;
			CssDimLines = true;
			DetailedStirrupPicture = true;
		}

		/// <summary>
		/// Gets or sets the test bool.
		/// </summary>
		/// <value>
		///   <c>true</c> if [test bool]; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		public bool TestBool { get; set; }

		[DataMember]
		public TypeIdent ActualTypeIdent { get; set; }

		/// <summary>
		/// Gets or sets the index of the tab.
		/// </summary>
		/// <value>
		/// The index of the tab.
		/// </value>
		[DataMember]
		public int TabIndex { get; set; }
		#endregion Constructor

		/// <summary>
		/// Gets or sets a value indicating whether bar labels are displayed in the reinforcement cross-section drawing.
		/// </summary>
		[DataMember]
		public bool LabelBarsInReinfSection { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether stirrups are displayed in details in the reinforcement cross-section drawing.
		/// </summary>
		[DataMember]
		public bool DetailedStirrupPicture { get; set; }		

		[DataMember]
		public DimLineBarsTypes DimLineBarsTypes { get; set; }

        [DataMember]
		public bool DesingReinfInTemplate { get; set; }

		[DataMember]
		public bool CodeStrutAngleOptimalization { get; set; }

        [DataMember]
		public bool AllEdgesCover { get; set; }

        [DataMember]
		public bool DrawReinforcement { get; set; }

        [DataMember]
		public bool DrawCoverLine { get; set; }

        [DataMember]
		public bool CssDimLines { get; set; }
	}
}
