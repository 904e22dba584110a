using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.Connections.Report.Sections;
using PrideZa.RcsController;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Concrete.Load;
using SyneLin.OpenModel.Result;
using Tests.ConnectionChecks;
using ConnectedBeam = Tests.ConnectionChecks.ConnectedBeam;
using Xunit;

namespace Tests.Report
{
	public class CssModelElementTests
	{
		private sealed class Mat : ElementBase, IMaterial
		{
			public SyneLin.WsLibCssService.MaterialType GetMaterialType() => default;
			public double RotationMassDensity => 0;
			public void SetIsCustomMaterial(bool isCustomMaterial) { }
			public int Uid { get; private set; }
			public void SetMaterialUid(int uid) { Uid = uid; }
			public void SetAdditionalString(string additionalString) { }
			public void SetMaterialName(string name) { }
			public double E => 210e9;
			public double Poisson => 0.3;
		}

		// the report's section table reached through its base (the table itself builds WPF alignments)
		private sealed class Rows : CrossSectionsBase
		{
			public Rows(IEnumerable<IConnectedBeam> beams) : base(beams) { }
			public IList<string> Read() => GetCrossSections().Select(r => r.Name + " | " + r.Material).ToList();
		}

		// two beams of one section (Id 5, HEA200, S235) give one row named by the section's model id
		[Fact]
		public void ReportListsSectionByItsModelId()
		{
			var css = new CrossSection(5, "HEA200");
			css.Components.Items.Add(new CssComponent(new Rectangle2D(0.2, 0.19, true), new Mat { Id = 1, Name = "S235" }));
			var beams = new[] { new ConnectedBeam { BeamType = BeamType.Structural, CrossSection = css }, new ConnectedBeam { BeamType = BeamType.Structural, CrossSection = css } };

			Assert.Equal(new[] { "5 - HEA200 | S235" }, new Rows(beams).Read());
		}

		// a staged section's component 1 gets N = -100 at day 28: the converter finds the component by
		// its Id and stores the forces as a load on that component
		[Fact]
		public void StagedComponentLoadReachesItsComponent()
		{
			var css = new CrossSection();
			var component = new CssComponent { Id = 1, Geometry = new Rectangle2D(0.3, 0.5, true) };
			css.Components.Items.Add(component);
			var section = new StagedSection { ReinfSection = new ReinfSection(css) };
			var input = new StagedCheckSection { StagesLoading = new StagesLoading() };
			input.StagesLoading.CssComponentLoad.Add(new CssComponentLoading { Id = 1, Loading = { new CssComponentTimeLoading { Time = 28, Loading = new ResultOfInternalForces { N = -100 } } } });

			ConcreteConverter.ConvertStagedSectionData(input, section);

			var load = Assert.Single(section.ActionStages.ConcreteForces);
			Assert.Same(component, load.Components[0]);
			Assert.Equal(28, load.Time);
			Assert.Equal(-100, ((CI.Common.InternalForce)load.LoadImpulse).N);
		}
	}
}
