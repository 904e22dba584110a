using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Settings of a connection report: what range it covers, which project paragraphs it prints and
	/// in which order, how check formulas and explanation tables are written.
	/// </summary>
	[DataContract]
	public class ReportSetupData
	{
		/// <summary>
		/// Which connections a report covers.
		/// </summary>
		public enum eReportRange
		{
			ActualConnection,
			SelectedConnections,
			ProjectFile,
		}

		/// <summary>
		/// Which check results get their formulas printed.
		/// </summary>
		public enum eFormulas
		{
			NoFormulas,
			ExtremeResultOnly,
			AllResults,
		}

		/// <summary>
		/// Where explanations of the check tables are written: after each check section, or once.
		/// </summary>
		public enum eExplanationTable
		{
			SeparatedExplanation,
			Summary,
		}

		/// <summary>
		/// One paragraph of the project part of the report, by its identifier ("RP_ProjectData" ...).
		/// </summary>
		[DataContract]
		public class ReportParagraph
		{
			[DataMember]
			public string ID { get; set; }
		}

		[DataMember]
		public eReportRange ReportRange { get; set; }

		[DataMember]
		public TypeReport ReportType { get; set; }

		/// <summary>
		/// Culture name of the report; empty means the language of the application settings.
		/// </summary>
		[DataMember]
		public string ReportLanguage { get; set; }

		[DataMember]
		public eFormulas Formulas { get; set; }

		[DataMember]
		public eExplanationTable ExplanationTableType { get; set; }

		/// <summary>
		/// Project paragraphs in the order they are printed.
		/// </summary>
		[DataMember]
		public List<ReportParagraph> ParagraphsOrder { get; set; } = new List<ReportParagraph>();

		[DataMember]
		public bool ProjData { get; set; }

		[DataMember]
		public bool Materials { get; set; }

		[DataMember]
		public bool UserParagraph { get; set; }

		[DataMember]
		public bool CodeSetup { get; set; }

		[DataMember]
		public bool SoftwareInfo { get; set; }

		[DataMember]
		public bool TheoreticalBckg { get; set; }

		/// <summary>
		/// Design pictures: axonometric, top (XY), front (XZ), right (YZ) views, the clipping boxes and the gallery; GPictureWB draws them black and white.
		/// </summary>
		[DataMember]
		public bool GPictureAxo { get; set; }

		[DataMember]
		public bool GPictureXY { get; set; }

		[DataMember]
		public bool GPictureXZ { get; set; }

		[DataMember]
		public bool GPictureYZ { get; set; }

		[DataMember]
		public bool ClipBox { get; set; }

		[DataMember]
		public bool GGallery { get; set; }

		[DataMember]
		public bool GPictureWB { get; set; }

		/// <summary>
		/// Detailed list of the cross-sections.
		/// </summary>
		[DataMember]
		public bool CssList2 { get; set; }

		/// <summary>
		/// Result pictures: overall check, equivalent stress, gallery.
		/// </summary>
		[DataMember]
		public bool ResPDrawingOverallCheck { get; set; }

		[DataMember]
		public bool ResPDrawingEqS { get; set; }

		[DataMember]
		public bool ResGallery { get; set; }

		/// <summary>
		/// Bill of material, with its drawings when BomDrawing is set as well.
		/// </summary>
		[DataMember]
		public bool Bom { get; set; }

		[DataMember]
		public bool BomDrawing { get; set; }

		[DataMember]
		public bool CostEstimation { get; set; }
	}
}
