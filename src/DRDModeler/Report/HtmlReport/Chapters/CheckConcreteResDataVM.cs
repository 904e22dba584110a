/*
 * Builds the report row for one concrete ULS strength check. The constructor copies name, strains,
 * check values, Kc and position from the result data into the base view-model properties and its
 * own. It also sets a pass/fail label and reduces the two stresses Sigma1 and SigmaEq to a single
 * Sigma.
 */
using System;
using static CI.Extension;
using DRDModeler.DRDPlugIn;
using DRDModeler.Properties;
using SyneLin.WsBasicTypes;

namespace DRDModeler.Report.HtmlReport.Chapters
{
    internal class CheckConcreteResDataVM : CheckResDataBaseVM
    {
		public CheckConcreteResDataVM(UlsStrengthCheckConcreteResData ulsStrengthCheckConcreteResData)
		{
			Material = Resources.Concrete;
			// Escape replaces <, >, &, quotes and apostrophes with XML entities before the name is
			// written into the HTML report.
			Name = System.Security.SecurityElement.Escape(ulsStrengthCheckConcreteResData.Name);
			SigmaCheck = ulsStrengthCheckConcreteResData.SigmaCheck;
			EpsCheck = ulsStrengthCheckConcreteResData.EpsCheck;
			// CheckValue shows the source CheckValue, which CheckStatus below compares with its
			// limit, so the two agree.
			CheckValue = ulsStrengthCheckConcreteResData.CheckValue;
			Eps1 = ulsStrengthCheckConcreteResData.Eps1;
			Eps2 = ulsStrengthCheckConcreteResData.Eps2;
			EpsEq = ulsStrengthCheckConcreteResData.EpsEq;
			// OK when CheckValue is at most LimitCheckValue, e.g. 0.85 against 1.0; otherwise
			// NotOK.
			CheckStatus = ulsStrengthCheckConcreteResData.CheckValue.IsLesserOrEqual(ulsStrengthCheckConcreteResData.LimitCheckValue) ? Resources.OK : Resources.NotOK;

			KcRatio = ulsStrengthCheckConcreteResData.Kc;

			PositionX = ulsStrengthCheckConcreteResData.Point.X;
			PositionY = ulsStrengthCheckConcreteResData.Point.Y;
			PositionZ = ulsStrengthCheckConcreteResData.Point.Z;

			// Sigma keeps the stress that lies below 0.001. If both are at or above it, Sigma is
			// 0; if only one is below, Sigma is that one. If both are below, Sigma is the one with
			// the larger magnitude, e.g. Sigma1 -5 and SigmaEq -12 give -12, and equal magnitudes
			// pick SigmaEq.
			if ((ulsStrengthCheckConcreteResData.Sigma1.IsGreaterOrEqual(0.001)) &&
			    ulsStrengthCheckConcreteResData.SigmaEq.IsGreaterOrEqual(0.001))
				Sigma = 0;

			if ((ulsStrengthCheckConcreteResData.Sigma1.IsLesser(0.001)) &&
			    ulsStrengthCheckConcreteResData.SigmaEq.IsLesser(0.001))
			{
				if (Math.Abs(ulsStrengthCheckConcreteResData.Sigma1).IsGreater(Math.Abs(ulsStrengthCheckConcreteResData.SigmaEq)))
					Sigma = ulsStrengthCheckConcreteResData.Sigma1;
				else
					Sigma = ulsStrengthCheckConcreteResData.SigmaEq;
			}
			if ((ulsStrengthCheckConcreteResData.Sigma1.IsLesser(0.001)) &&
			    ulsStrengthCheckConcreteResData.SigmaEq.IsGreaterOrEqual(0.001))
				Sigma = ulsStrengthCheckConcreteResData.Sigma1;
			if ((ulsStrengthCheckConcreteResData.Sigma1.IsGreaterOrEqual(0.001)) &&
			    ulsStrengthCheckConcreteResData.SigmaEq.IsLesser(0.001))
				Sigma = ulsStrengthCheckConcreteResData.SigmaEq;
		}

		public double Sigma { get; set; }

		public double Eps1 { get; set; }

		public double Eps2 { get; set; }

		public double EpsEq { get; set; }

		public double KcRatio { get; set; }
	}
}
