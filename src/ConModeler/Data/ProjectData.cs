/*
 * Holds a project's descriptive data, design code, functionality, material, counts and report
 * commentary, serializable both as [Serializable] and as a data contract. The constructor only
 * sets ReportCommentary to empty. Default builds a complete starting project, and Copy transfers
 * members one by one.
 */
using System;
using System.Runtime.Serialization;



namespace ConModeler.Data
{
	[Serializable]
	[DataContractAttribute()]
	public class ProjectData
	{
		/// <summary>
		/// DataContractSerializer does not run this constructor, so ReportCommentary can still be
		/// null after reading data that lacks it.
		/// </summary>
		public ProjectData()
		{
			ReportCommentary = string.Empty;
		}
		#region Properties
		[DataMemberAttribute()]
		public string Name { get; set; }
		[DataMemberAttribute()]
		public string Description { get; set; }
		[DataMemberAttribute()]
		public string Number { get; set; }
		[DataMemberAttribute()]
		public string Author { get; set; }
		[DataMemberAttribute()]
		public DateTime Date { get; set; }
		[DataMemberAttribute()]
		public SyneLin.WsLibCssService.CodeType CountryCode { get; set; }
		/// <summary>
		/// Default and Copy leave this member unset, so a copied target keeps whatever
		/// AmericanSubcode it already had.
		/// </summary>
		[DataMemberAttribute()]
		[Obsolete("This property is obsolete. Do not use it! It is only for backward compatibility of old projects.")]
		public SyneLin.WsLibCssService.AmericanSubcode AmericanSubcode { get; set; }
		[DataMemberAttribute()]
		public ConnectionFunctionality Functionality { get; set; }
		[DataMemberAttribute()]
		public SyneLin.WsLibCssService.MaterialType Material { get; set; }
		[DataMemberAttribute()]
		public int CountOriginalCss { get; set; }
		[DataMemberAttribute()]
		public int CountOriginalMatrix { get; set; }
		[DataMemberAttribute()]
		public string ReportCommentary { get; set; }
		#endregion
		#region Static Methods
		/// <summary>
		/// Each read builds a new instance dated DateTime.Today (midnight, no time part), with
		/// empty strings and zero counts. Functionality is left unset.
		/// </summary>
		public static ProjectData Default
		{
			get
			{
				return new ProjectData()
				{
					Name = "",
					Description = "",
					Number = "",
					Author = "",
					Date = DateTime.Today,
					CountryCode = SyneLin.WsLibCssService.CodeType.ACI_318,
					Material = SyneLin.WsLibCssService.MaterialType.Premium,
					CountOriginalCss = 0,
					CountOriginalMatrix = 0,
					ReportCommentary = ""
				};
			}
		}
		#endregion Static Methods
		#region Copy
		/// <summary>
		/// Assigns ten members one by one. Functionality and AmericanSubcode are not assigned, so
		/// the target keeps its own values for them; strings are shared as references.
		/// </summary>
		public static void Copy(ProjectData from, ProjectData to)
		{
			to.Name = from.Name;
			to.Description = from.Description;
			to.Author = from.Author;
			to.Number = from.Number;
			to.Date = from.Date;
			to.CountryCode = from.CountryCode;
			to.Material = from.Material;
			to.CountOriginalCss = from.CountOriginalCss;
			to.CountOriginalMatrix = from.CountOriginalMatrix;
			to.ReportCommentary = from.ReportCommentary;
		}
		#endregion Copy
	}
}
