/*
 * Builds the report row for one reinforcement ULS strength check by copying stress, strain, check
 * values and position from the result data into the shared base properties and into its own SigmaS
 * and EpsS.
 */
using static CI.Extension;
using DRDModeler.DRDPlugIn;
using DRDModeler.Properties;

namespace DRDModeler.Report.HtmlReport.Chapters
{
	internal class CheckReinforcementResDataVM : CheckResDataBaseVM
    {
		public CheckReinforcementResDataVM(UlsStrengthCheckReinforcementResData ulsStrengthCheckReinforcementResData)
		{
			Material = Resources.Reinforcement;
			Name = System.Security.SecurityElement.Escape(ulsStrengthCheckReinforcementResData.Name);
			SigmaS = ulsStrengthCheckReinforcementResData.SigmaX;
			EpsS = ulsStrengthCheckReinforcementResData.EpsX;
			SigmaCheck = ulsStrengthCheckReinforcementResData.SigmaCheck;
			EpsCheck = ulsStrengthCheckReinforcementResData.EpsCheck;
			CheckValue = ulsStrengthCheckReinforcementResData.CheckValue;
			// Status is OK only when CheckValue does not exceed LimitCheckValue; unlike the
			// concrete row there is no stress selection, and SigmaX and EpsX are copied as they
			// are.
			CheckStatus = ulsStrengthCheckReinforcementResData.CheckValue.IsLesserOrEqual(ulsStrengthCheckReinforcementResData.LimitCheckValue) ? Resources.OK : Resources.NotOK;

			PositionX = ulsStrengthCheckReinforcementResData.Point.X;
			PositionY = ulsStrengthCheckReinforcementResData.Point.Y;
			PositionZ = ulsStrengthCheckReinforcementResData.Point.Z;
		}

		public double SigmaS { get; set; }

		public double EpsS { get; set; }
	}
}
