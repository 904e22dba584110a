using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.RcsController;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Concrete.Load;
using SyneLin.OpenModel.Result;
using Xunit;
using G = GALVENO.Services.MemberData.Concrete;

namespace Tests.Concrete
{
	public class RcsConcreteConverterTests
	{
		// a new load acts from 28 days on: 28 * 86400 s
		private const double Day28 = 2419200.0;

		private static ResultOfInternalForces F(double n = 0, double my = 0, double mz = 0) => new ResultOfInternalForces { N = n, My = my, Mz = mz };

		private static InputLoad Load(IEnumerable<InputLoad> loads, LoadType type, CombinationType combi) => Assert.Single(loads, l => l.LoadType == type && l.CombiType == combi);

		private static CI.Common.InternalForce Forces(InputLoad load) => (CI.Common.InternalForce)load.LoadImpulse;

		// non-staged: a ULS combination gives its forces as an All load plus the end moments (L1, L2),
		// the 2nd-order and the imperfection loads; an SLS one the All load and the imperfection;
		// the variable part is not read; only the combinations given are switched on, permanent ULS
		// and SLS always are
		[Fact]
		public void StandardSectionGetsOneLoadPerPartOfEachCombination()
		{
			var input = new StandardCheckSection { Description = "S1" };
			input.Extremes.Add(new CheckSectionExtreme
			{
				Description = "E1",
				Fundamental = new LoadingULS { InternalForces = F(-100, 20), InternalForcesVariable = F(-999), InternalForcesBegin = F(my: 5), InternalForcesEnd = F(my: -7), InternalForces2ndOrder = F(my: 3), InternalForcesImperfection = F(mz: 1) },
				Characteristic = new LoadingSLS { InternalForces = F(-70), InternalForcesImperfection = F(mz: 0.5) },
			});
			var section = new StandardSection();

			ConcreteConverter.ConvertStandardSectionData(input, section);

			Assert.Equal("S1", section.Description);
			var ext = (StandardSectionExtreme)Assert.Single(section.SectionExtremes);
			Assert.Equal("E1", ext.Description);
			var set = ext.LoadingInSection;
			Assert.True(set.UseFundamental && set.UseCharacteristic && set.UsePermanentULS && set.UsePermanentSLS);
			Assert.False(set.UseAccidental || set.UseFatigue || set.UseFrequent || set.UseQuasiPermanent);
			Assert.Equal(7, set.Loads.Count);
			var all = Load(set.Loads, LoadType.All, CombinationType.Fundamental);
			Assert.Equal(-100, Forces(all).N);
			Assert.Equal(20, Forces(all).My);
			Assert.Equal(Day28, all.Time);
			Assert.Equal(5, Forces(Load(set.Loads, LoadType.ConstMomentL1, CombinationType.Fundamental)).My);
			Assert.Equal(-7, Forces(Load(set.Loads, LoadType.ConstMomentL2, CombinationType.Fundamental)).My);
			Assert.Equal(3, Forces(Load(set.Loads, LoadType.Moment2ndOrder, CombinationType.Fundamental)).My);
			Assert.Equal(1, Forces(Load(set.Loads, LoadType.InitialCurvature, CombinationType.Fundamental)).Mz);
			Assert.Equal(-70, Forces(Load(set.Loads, LoadType.All, CombinationType.Characteristic)).N);
			Assert.Equal(0.5, Forces(Load(set.Loads, LoadType.InitialCurvature, CombinationType.Characteristic)).Mz);
		}

		// converting again reuses the extreme at the same position: flags are cleared first, a
		// load of the same type and combination is updated in place (not added twice), a load of a
		// combination left out stays but is switched off; fatigue fills max and min under their own
		// combination types; a second input extreme creates a second one
		[Fact]
		public void ReconversionUpdatesLoadsInPlaceAndSwitchesOffMissingCombinations()
		{
			var section = new StandardSection();
			var first = new StandardCheckSection();
			first.Extremes.Add(new CheckSectionExtreme { Fundamental = new LoadingULS { InternalForces = F(-100) } });
			ConcreteConverter.ConvertStandardSectionData(first, section);
			var ext = (StandardSectionExtreme)section.SectionExtremes[0];

			var second = new StandardCheckSection();
			second.Extremes.Add(new CheckSectionExtreme { Fatigue = new FatigueLoading { MaxLoading = new LoadingULS { InternalForces = F(-50) }, MinLoading = new LoadingULS { InternalForces = F(-10) } } });
			second.Extremes.Add(new CheckSectionExtreme { QuasiPermanent = new LoadingSLS { InternalForces = F(-30) } });
			ConcreteConverter.ConvertStandardSectionData(second, section);

			Assert.Equal(2, section.SectionExtremes.Count);
			Assert.Same(ext, section.SectionExtremes[0]);
			Assert.False(ext.LoadingInSection.UseFundamental);
			Assert.True(ext.LoadingInSection.UseFatigue);
			Assert.Equal(-100, Forces(Load(ext.LoadingInSection.Loads, LoadType.All, CombinationType.Fundamental)).N);
			Assert.Equal(-50, Forces(Load(ext.LoadingInSection.Loads, LoadType.All, CombinationType.FatigueMax)).N);
			Assert.Equal(-10, Forces(Load(ext.LoadingInSection.Loads, LoadType.All, CombinationType.FatigueMin)).N);
			var ext2 = (StandardSectionExtreme)section.SectionExtremes[1];
			Assert.True(ext2.LoadingInSection.UseQuasiPermanent);
			Assert.Equal(-30, Forces(Load(ext2.LoadingInSection.Loads, LoadType.All, CombinationType.QuasiPermanent)).N);

			first.Extremes[0].Fundamental.InternalForces = F(-200);
			ConcreteConverter.ConvertStandardSectionData(first, section);
			Assert.True(ext.LoadingInSection.UseFundamental);
			Assert.False(ext.LoadingInSection.UseFatigue);
			Assert.Equal(-200, Forces(Load(ext.LoadingInSection.Loads, LoadType.All, CombinationType.Fundamental)).N);
			Assert.Equal(3, ext.LoadingInSection.Loads.Count);
		}

		private sealed class Tendon : ElementBase, IReinfBarBase
		{
			public IMaterial Material => null;
			public IMaterial GetBarMaterial() => null;
			public int GetId() => Id;
			public IMatReinforcement MaterForBarRef() => null;
			public double BarDiameter => 0.015;
			public double Diameter => 0.015;
			public double BarArea() => 0;
			public System.Windows.Point Position => default;
			public System.Windows.Point GetCentreBar() => default;
		}

		private sealed class TendonLayer : IReinfBarsGroupBase
		{
			public int Id { get; set; }
			public IList<IReinfBarBase> Bars { get; } = new List<IReinfBarBase>();
			public IEnumerable<IReinfBarBase> ReinfBarBases => Bars;
			public IList<IReinfBarBase> BarsList() => Bars;
			public IEnumerable<IReinfBarBase> GetBars() => Bars;
			public IEnumerable<IReinfBarBase> ReinfBars() => Bars;
			public int? LayerOrderOutter => 1;
		}

		// staged: a tendon is found by id in any layer and gets one axial stress per stage; a
		// component deformation crosses the axes (Fiy -> EpsZ, Fiz -> EpsY); each prestress entry
		// gives a primary and a secondary load at its time; an extreme keeps its time and splits
		// its forces into Permanent and Variable loads with no end, 2nd-order or imperfection loads
		[Fact]
		public void StagedSectionMapsStagesAndSplitsExtremeForces()
		{
			var css = new CrossSection();
			var component = new CssComponent { Id = 1, Geometry = new Rectangle2D(0.3, 0.5, true) };
			css.Components.Items.Add(component);
			var reinf = new ReinfSection(css);
			var tendon = new Tendon { Id = 8 };
			reinf.TendonLayers.Add(new TendonLayer { Bars = { new Tendon { Id = 7 } } });
			reinf.TendonLayers.Add(new TendonLayer { Bars = { tendon } });
			var section = new StagedSection { ReinfSection = reinf };

			var stages = new StagesLoading();
			stages.TendonComponentLoad.Add(new TendonComponentLoading { Id = 8, Loading = new TendonStressLoading { Stresses = { new TendonTimeStressLoading { Time = 10, Stress = 1.2e9 }, new TendonTimeStressLoading { Time = 20, Stress = 1.1e9 } } } });
			stages.TendonComponentLoad.Add(new TendonComponentLoading { Id = 99, Loading = new TendonStressLoading { Stresses = { new TendonTimeStressLoading { Time = 10, Stress = 5 } } } });
			stages.CssComponentLoad.Add(new CssComponentLoading { Id = 1, Loading = { new CssComponentTimeLoading { Time = 15, Loading = new ResultOfDeformation { Ux = 1e-4, Fiy = 2e-3, Fiz = 3e-3 } } } });
			stages.PermanentLoad.Add(new StageLoading { Time = 30, PermanentForces = F(-400) });
			stages.PrestressLoad.Add(new PrestressLoading { Time = 12, PrimaryForces = F(-900), SecondaryForces = F(my: 40) });
			var input = new StagedCheckSection { StagesLoading = stages };
			input.Extremes.Add(new StagedCheckSectionExtreme { Description = "mid", Time = 1e9, Fundamental = new LoadingULS { InternalForces = F(-500), InternalForcesVariable = F(-120), InternalForcesBegin = F(my: 9) } });

			ConcreteConverter.ConvertStagedSectionData(input, section);

			var actions = section.ActionStages;
			Assert.Equal(2, actions.TendonStress.Count);
			Assert.All(actions.TendonStress, l => Assert.Same(tendon, l.Components[0]));
			Assert.Equal(new[] { 10.0, 20.0 }, actions.TendonStress.Select(l => l.Time));
			Assert.Equal(1.1e9, ((CI.Common.InternalStress)actions.TendonStress[1].LoadImpulse).X);
			Assert.Equal(LoadType.PrestressStress, actions.TendonStress[0].LoadType);

			var deformation = (CI.Common.PlaneDeformation)Assert.Single(actions.ConcreteForces).LoadImpulse;
			Assert.Equal(1e-4, deformation.EpsX);
			Assert.Equal(2e-3, deformation.EpsZ);
			Assert.Equal(3e-3, deformation.EpsY);

			var permanent = Assert.Single(actions.PermanentLoad);
			Assert.Equal(30, permanent.Time);
			Assert.Equal(-400, Forces(permanent).N);
			Assert.Equal(LoadType.PrestressPrim, actions.PrestressLoad[0].LoadType);
			Assert.Equal(LoadType.PrestressSec, actions.PrestressLoad[1].LoadType);
			Assert.Equal(2, actions.PrestressLoad.Count);
			Assert.All(actions.PrestressLoad, l => Assert.Equal(12, l.Time));
			Assert.Equal(-900, Forces(actions.PrestressLoad[0]).N);
			Assert.Equal(40, Forces(actions.PrestressLoad[1]).My);

			var ext = (StagedSectionExtreme)Assert.Single(section.SectionExtremes);
			Assert.Equal(1e9, ext.Time);
			Assert.True(ext.LoadingInSection.UseFundamental);
			Assert.Equal(2, ext.LoadingInSection.Loads.Count);
			Assert.Equal(-500, Forces(Load(ext.LoadingInSection.Loads, LoadType.Permanent, CombinationType.Fundamental)).N);
			Assert.Equal(-120, Forces(Load(ext.LoadingInSection.Loads, LoadType.Variable, CombinationType.Fundamental)).N);
		}

		private static GALVENO.Services.Setup.SetupValueBase Value(ConcSetupEc2 setup, ConcSetupEc2.SetupValue id) => setup.ValuesArray.Single(v => v.Id == (int)id);

		private static object NadValue(ConcSetupEc2 setup, ConcSetupEc2.SetupValue id) => setup.Nad.Values.Single(v => v.Id == (int)id).ValueObject;

		// setup values are matched by id (unknown ids skipped); the annex is made for its code and
		// given its values; a later input of the same annex keeps that annex; a reset puts the
		// defaults back even with no input; None leaves the annex; a value the annex lacks throws
		[Fact]
		public void SetupTakesValuesAndAnnexFromTheInput()
		{
			var setup = new ConcSetupEc2();
			var input = new ConcreteSetupEc2 { Annex = NationalAnnexCode.Czech, Nad = new NadSetup() };
			input.SetupValues.Add(new SetupValueDouble { Id = (int)SetupValueEc2.GammaConcrete, Value = 1.4 });
			input.SetupValues.Add(new SetupValueBool { Id = (int)SetupValueEc2.CuttedStirrups, Value = true });
			input.SetupValues.Add(new SetupValueDouble { Id = 9999, Value = 7 });
			input.Nad.SetupValues.Add(new NadSetupValueDouble { Id = (int)SetupValueEc2.ND_NDCZ_K1_fcm, Value = 0.9 });

			ConcreteConverter.ConvertSetup(input, setup, false);

			Assert.Equal(1.4, Value(setup, ConcSetupEc2.SetupValue.GammaConcrete).ValueObject);
			Assert.Equal(true, Value(setup, ConcSetupEc2.SetupValue.CuttedStirrups).ValueObject);
			Assert.Equal(1.15, Value(setup, ConcSetupEc2.SetupValue.GammaSteel).ValueObject);
			var czech = Assert.IsType<NadConcCzech>(setup.Nad);
			Assert.Equal(0.9, NadValue(setup, ConcSetupEc2.SetupValue.ND_NDCZ_K1_fcm));

			ConcreteConverter.ConvertSetup(new ConcreteSetupEc2 { Annex = NationalAnnexCode.Czech }, setup, false);
			Assert.Same(czech, setup.Nad);
			Assert.Equal(0.9, NadValue(setup, ConcSetupEc2.SetupValue.ND_NDCZ_K1_fcm));

			ConcreteConverter.ConvertSetup(null, setup, true);
			Assert.Equal(1.5, Value(setup, ConcSetupEc2.SetupValue.GammaConcrete).ValueObject);

			ConcreteConverter.ConvertSetup(new ConcreteSetupEc2 { Annex = NationalAnnexCode.None }, setup, false);
			Assert.Same(czech, setup.Nad);

			var foreign = new ConcreteSetupEc2 { Annex = NationalAnnexCode.Czech, Nad = new NadSetup() };
			foreign.Nad.SetupValues.Add(new NadSetupValueDouble { Id = (int)SetupValueEc2.ND_NDAT_k1, Value = 1 });
			Assert.Throws<KeyNotFoundException>(() => ConcreteConverter.ConvertSetup(foreign, setup, false));
		}

		// member data: the time axis is rebuilt from the input (old times dropped), kinds and
		// exposure classes map by name, column data and the beam data (z direction) are copied;
		// unknown kinds fall back: member Beam, imperfection InYDirection, deflection Instant,
		// exposure X0
		[Fact]
		public void MemberDataIsCopiedAndUnknownKindsFallBack()
		{
			var data = new G.Ec2.ConcreteMemberDataEc2();
			data.GetTimeAxis(0).AddTime("old", 1, null, 0, 0, false, false, false, false);
			var input = new ConcreteMemberDataEc2
			{
				MemberType = ConcreteMemberType.Column,
				RelativeHumidity = 65,
				TimeAxis = new SyneLin.OpenModel.Concrete.TimeAxis { CreepTime = 1.6e9, Times = { new TimePoint { Name = "t1", Time = Day28, Stage = 1 }, new TimePoint { Name = "t2", Time = 1.6e9, Stage = 2 } } },
				ExposureClassesData = new ExposureClassesDataEc2 { CarbonationCheck = true, Carbonation = SyneLin.OpenModel.Concrete.ExposureClassEc2.XC3 },
				ColumnData = new ColumnDataEc2 { L0Y = 3.5, ImperfectionDirection = ImperfectionDirection.InZDirection },
				BeamData = new BeamDataEc2 { BeamSpanLength = 6, TypeOfCalculation = TypeOfCalculationDeflection.Creep },
			};

			ConcreteConverter.ConvertMemberData(input, data);

			Assert.Equal(GALVENO.StructModel.Structure.MemberType.Column, data.MemberType);
			Assert.Equal(65, data.RelativeHumidity);
			var axis = data.GetTimeAxis(0);
			Assert.Equal(1.6e9, axis.CreepTime);
			Assert.Equal(new[] { "t1", "t2" }, axis.Times.Select(t => t.Name));
			Assert.Equal(2, axis.Times[1].Stage);
			var exposure = (GALVENO.Services.Concrete.Ec2.IExposureClassesDataEc2)data.ExposureClassesData;
			Assert.True(exposure.CarbonationCheck);
			Assert.Equal(GALVENO.Services.Setup.Concrete.Ec2.ExposureClassEc2.XC3, exposure.Carbonation);
			var column = (G.Ec2.ColumnDataEc2)data.GetColumnData(0);
			Assert.Equal(3.5, column.L0Y);
			Assert.Equal(GALVENO.Services.Setup.Concrete.ImperfectionDirection.InZDirection, column.ImperfectionDirection);
			var beam = (G.Ec2.BeamDataEc2)data.GetBeamData(0, false);
			Assert.Equal(6, beam.BeamSpanLength);
			Assert.Equal(GALVENO.Services.Concrete.Ec2.TypeOfCalculationDeflection.Creep, beam.TypeOfCalculation);

			input.MemberType = (ConcreteMemberType)99;
			input.ColumnData.ImperfectionDirection = (ImperfectionDirection)99;
			input.BeamData.TypeOfCalculation = (TypeOfCalculationDeflection)99;
			input.ExposureClassesData.Carbonation = (SyneLin.OpenModel.Concrete.ExposureClassEc2)99;
			ConcreteConverter.ConvertMemberData(input, data);

			Assert.Equal(GALVENO.StructModel.Structure.MemberType.Beam, data.MemberType);
			Assert.Equal(GALVENO.Services.Setup.Concrete.ImperfectionDirection.InYDirection, column.ImperfectionDirection);
			Assert.Equal(GALVENO.Services.Concrete.Ec2.TypeOfCalculationDeflection.Instant, beam.TypeOfCalculation);
			Assert.Equal(GALVENO.Services.Setup.Concrete.Ec2.ExposureClassEc2.X0, exposure.Carbonation);
		}
	}
}
