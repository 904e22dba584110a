using System.Windows.Media.Media3D;
using SyneLin.DRDesign;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// One row of the summary of the detail design checks: the check, the governing calculation
	/// case and increment, the check value at that increment and at the last one, and its messages.
	/// </summary>
	public class SummaryCheckResData
	{
		public SummaryCheckResData(CodeType designCode)
		{
			this.DesignCode = designCode;
		}

		/// <summary>The checks of the summary; SLSCheck and ULSCheck stand for their groups.</summary>
		public enum SummaryCheckType
		{
			CriticalCheckType,
			ULSCheck,
			SLSCheck,
			AppliedLoad,
			Concrete,
			ConcreteTension,
			Reinforcement,
			Tendon,
			BondModel,
			StressLimitation,
			CrackWidth,
			DecompressionCheck,
			DeflectionCheck,
		}

		public CodeType DesignCode { get; }

		public int Id { get; set; }

		public int UniqueId { get; set; }

		public int OperationId { get; set; }

		public string Name { get; set; }

		public SummaryCheckType CheckType { get; set; }

		/// <summary>The type name of the one check that governs the row.</summary>
		public string ExtremeCheckType { get; set; }

		public string ItemName { get; set; }

		public int CalcCaseId { get; set; }

		public string CalcCaseName { get; set; }

		public CalcCaseType CalcCaseType { get; set; }

		public SubCaseType SubCaseType { get; set; }

		public bool IncludePrestressing { get; set; }

		/// <summary>The load increment (load factor) the check is read at.</summary>
		public double Increment { get; set; }

		public bool IsCalculated { get; set; }

		public double CheckValue { get; set; }

		public double CheckValueLastIncrement { get; set; }

		public double LimitCheckValue { get; set; }

		public bool NotAppliedAllLoadLastIncrement { get; set; }

		public Point3D CheckPoint { get; set; }

		public string CheckMessage { get; set; }

		public string LongCheckMessage { get; set; }
	}
}
