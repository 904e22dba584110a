using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.RcsController;
using SyneLin.OpenModel.Concrete.CheckResult;
using Xunit;
using Checks = GALVENO.Results.Checks;

namespace Tests.Concrete
{
	public class RcsResultConverterTests
	{
		private sealed class Found : INonConformity
		{
			public Guid Purpose { get; set; }
			public NonConformitySeverity Severity { get; set; }
		}

		private sealed class InSection : INonConformityInSection
		{
			public List<INonConformity> List { get; } = new List<INonConformity>();
			public IEnumerable<INonConformity> Items => List;
		}

		private sealed class Issues : INonConformitySetup
		{
			public Dictionary<Guid, INonConformityIssue> Known { get; } = new Dictionary<Guid, INonConformityIssue>();
			public INonConformityIssue GetNonConformityIssue(Guid purpose) => Known.TryGetValue(purpose, out var issue) ? issue : null;
		}

		private static ResULSShearOneCombiEC2 Shear(double checkValue) => new ResULSShearOneCombiEC2
		{
			CheckValue = checkValue,
			LimitCheckValue = 1,
			Result = Checks.CheckResult.ResOk,
			Fd = new CI.Common.InternalForce { Qz = checkValue * 100 },
			NonConformityInSection = new InSection(),
			ved = checkValue * 100,
			vrd = 100,
		};

		// one entry per section extreme (also one without results); a shear list exports the
		// governing combination (check value 0.9) first and the others in their order after it, and
		// its overall item repeats the governing value; a list whose combinations have no exchange
		// type (deflection) gives NaN / ResNo; objects that are no check list are skipped
		[Fact]
		public void SectionResultsPutTheGoverningCombinationFirst()
		{
			var project = new SingleCheckProject();
			project.Initialize();
			var section = new StandardSection { Id = 12 };
			var loaded = section.CreateSectionExtreme();
			section.CreateSectionExtreme();
			var shear = new ResULSShearEC2();
			var governing = Shear(0.9);
			var warn = Guid.NewGuid();
			((InSection)governing.NonConformityInSection).List.Add(new Found { Purpose = warn, Severity = NonConformitySeverity.Warning });
			shear.Results.AddRange(new GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase[] { Shear(0.4), governing, Shear(0.6) });
			var crack = new ResSLSCrackWidthEC2();
			crack.Results.Add(new ResSLSDeflectionEC2());
			var results = project.ProjectResults.GetResultsInSection((CI.DataModel.IModelItem)loaded, true);
			results.Add(shear);
			results.Add("no check");
			results.Add(crack);

			var exported = ConcreteConverterBack.GetAllSectionResult(project, section);

			Assert.Equal(12, exported.SectionId);
			Assert.Equal(2, exported.ExtremeResults.Count);
			var first = exported.ExtremeResults[0];
			Assert.Equal(2, first.CheckResults.Count);
			Assert.Equal(CheckResultType.ResistenceShear, first.CheckResults[0].ResultType);
			Assert.Equal(CheckResultType.SLSCrackWidth, first.CheckResults[1].ResultType);
			var list = first.CheckResults[0].CheckResults;
			Assert.Equal(new[] { 0.9, 0.4, 0.6 }, list.Select(c => c.CheckValue));
			var top = (ConcreteULSCheckResultShearEc2)list[0];
			Assert.Equal(90, top.Ved, 9);
			Assert.Equal(100, top.Vrd);
			Assert.Equal(90, top.InternalFores.Qz, 9);
			Assert.Equal(SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResOk, top.Result);
			var nc = Assert.Single(top.NonConformities);
			Assert.Equal(warn, nc.Guid);
			Assert.Equal(SyneLin.OpenModel.Message.NonConformitySeverity.Warning, nc.Severity);
			Assert.Equal(2, first.Overall.Checks.Count);
			Assert.Equal(0.9, first.Overall.Checks[0].CheckValue);
			Assert.True(double.IsNaN(first.Overall.Checks[1].CheckValue));
			Assert.Equal(SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResNo, first.Overall.Checks[1].Result);
			Assert.Empty(first.CheckResults[1].CheckResults);
			Assert.Empty(exported.ExtremeResults[1].CheckResults);
			Assert.Empty(exported.ExtremeResults[1].Overall.Checks);
		}

		// an issue known to the setup comes back with its text, its severity and the guid asked
		// for; a severity the exchange model lacks falls back to Success; an unknown guid gives null
		[Fact]
		public void NonConformityIssueIsLookedUpInTheSetup()
		{
			var issues = new Issues();
			var known = Guid.NewGuid();
			var odd = Guid.NewGuid();
			issues.Known[known] = new NonConformityIssue(null, "Too few stirrups", NonConformitySeverity.Error);
			issues.Known[odd] = new NonConformityIssue(null, "Skipped", NonConformitySeverity.SkippedCalculation);
			var setup = new ConcSetupEc2 { NonConformity = issues };

			var issue = ConcreteConverterBack.GetNonConformityIssue(known, setup);
			Assert.Equal("Too few stirrups", issue.Description);
			Assert.Equal(SyneLin.OpenModel.Message.NonConformitySeverity.Error, issue.Severity);
			Assert.Equal(known, issue.Guid);

			Assert.Equal(SyneLin.OpenModel.Message.NonConformitySeverity.Success, ConcreteConverterBack.GetNonConformityIssue(odd, setup).Severity);
			Assert.Null(ConcreteConverterBack.GetNonConformityIssue(Guid.NewGuid(), setup));
		}

		private sealed class EnSetup : ICalculationSetup, IConcSetupECEN
		{
			public INonConformitySetup NonConformity => null;
			public double Theta { get; set; }
			public double ThetaMax { get; set; }
			public double ThetaMin { get; set; }
			public double NA_6_2_3_2_ThetaMin(double value1, double value2, double value3, double value4, double value5, double value6) => ThetaMin;
			public double fctm() => throw new NotSupportedException();
			public double GammaC(CI.Analysis.CombinationType combinationType) => throw new NotSupportedException();
			public ISafetyFactorsEc2 SafetyFactors => null;
			public double GetMaximalEpsilonUK(double strainAtMaximumForce) => throw new NotSupportedException();
		}

		// default distance of bent-up bars 0.8 h (cot theta + cot 45°), theta the setup's strut
		// angle held within [ThetaMin, ThetaMax]: h = 0.5 m, theta 45° -> 0.8 * 0.5 * 2 = 0.8;
		// 60° above ThetaMax 45° -> 0.8; 10° below ThetaMin (cot = 2.5) -> 0.8 * 0.5 * 3.5 = 1.4
		[Fact]
		public void BentUpDistanceUsesTheStrutAngleHeldWithinTheSetupLimits()
		{
			double deg = Math.PI / 180;
			var setup = new EnSetup { ThetaMax = 45 * deg, ThetaMin = Math.Atan(1 / 2.5) };
			var project = new SingleCheckProject { ConcreteSetup = setup };
			var css = new CrossSection();
			css.Components.Items.Add(new CssComponent { Id = 1, Geometry = new Rectangle2D(0.3, 0.5, true) });
			var section = new ReinfSection(css);

			setup.Theta = 45 * deg;
			Assert.Equal(0.8, Tools.GetDefaultBentUpDistance(project, section), 9);
			setup.Theta = 60 * deg;
			Assert.Equal(0.8, Tools.GetDefaultBentUpDistance(project, section), 9);
			setup.Theta = 10 * deg;
			Assert.Equal(1.4, Tools.GetDefaultBentUpDistance(project, section), 9);
		}

		private sealed class SectionData : GALVENO.Services.MemberData.Concrete.Ec2.IReinfSectionDataEc2
		{
			public double StrutAngle { get; set; }
			public int DefaultShearCssCode => 0;
			public GALVENO.Services.MemberData.Concrete.IAlternativeShearCss GetAlternativeData() => null;
			public GALVENO.Services.MemberData.Concrete.IAlternativeTorsionCss GetAlternativeTorsionData() => null;
			public bool GetStrutAngle(out double degStrutAngle)
			{
				degStrutAngle = StrutAngle;
				return true;
			}
		}

		// the section's own strut angle is given in degrees: 30° (cot = 1.732) within the limits
		// replaces the setup's 45°, so h = 0.5 m gives 0.8 * 0.5 * (1.732 + 1) = 1.093
		[Fact]
		public void BentUpDistanceTakesTheSectionStrutAngleInDegrees()
		{
			double deg = Math.PI / 180;
			var setup = new EnSetup { Theta = 45 * deg, ThetaMax = 45 * deg, ThetaMin = Math.Atan(1 / 2.5) };
			var project = new SingleCheckProject { ConcreteSetup = setup };
			var css = new CrossSection();
			css.Components.Items.Add(new CssComponent { Id = 1, Geometry = new Rectangle2D(0.3, 0.5, true) });
			var section = new ReinfSection(css);
			section.AddAttribute(new SectionData { StrutAngle = 30 });

			Assert.Equal(0.8 * 0.5 * (Math.Sqrt(3) + 1), Tools.GetDefaultBentUpDistance(project, section), 9);
		}
	}
}
