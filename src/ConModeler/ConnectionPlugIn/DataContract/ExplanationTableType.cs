using CI.ConLocString;
using CI.ConExpress_System;
using System.Runtime.Serialization;
using CI.MprlHeader;
using System.Security.Cryptography;
using CI.Material;
using CI.OpenModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using CI.BasicTypes;
using CI.Enum_SAS;
using CI.MathX;
using CI.Diagnostics;
using SyneLin.OpenModel.Result;
using GALVENO.Results;
using AnalysisModel;
using GALVENO.Results.Presenter;
using SyneLin.OpenModel.Message;
using CI.Loads;
using CI.LoadsService;
using ConModeler.Other;
using PrideZa.ConnectionChecks.Citations;

namespace ConModeler.ConnectionPlugIn.DataContract
{
	/// <summary>
	/// Chooses how check explanations are presented in output.
	/// </summary>
	public enum ExplanationTableType
	{
		/// <summary>
		/// Explanation table separated for each check type
		/// </summary>
		Separated,
		/// <summary>
		/// Summary which contains all check types
		/// </summary>
		Summary,
		/// <summary>
		/// No explanation required
		/// </summary>
		Disabled
	}
}
