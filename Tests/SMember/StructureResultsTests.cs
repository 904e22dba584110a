using System;
using System.Collections.Generic;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Loading;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Services.CalculationSettings;
using SyneLin.Connections.Structure;
using Xunit;

namespace Tests.SMember
{
    public class SummaryResultsTests
    {
        private static SummaryResults Mna(bool? analysis, bool plates) =>
            new() { IsMna = true, MnaAnalysis = new AnalysisItemData { Status = analysis }, MnaPlates = new PlateResultData { Status = plates } };

        // the overall status passes only when every analysis run passes (its analysis and its
        // plates); an analysis not run counts for nothing, an unknown or missing status fails
        [Fact]
        public void OverallStatusNeedsEveryRunAnalysisToPass()
        {
            Assert.True(new SummaryResults().GetOverallStatus());
            Assert.True(Mna(true, true).GetOverallStatus());
            Assert.False(Mna(true, false).GetOverallStatus());
            Assert.False(Mna(null, true).GetOverallStatus());

            var both = Mna(true, true);
            both.IsGmnia = true;
            both.GmniaAnalysis = new AnalysisItemData { Status = true };
            Assert.False(both.GetOverallStatus());
            both.GmniaPlates = new PlateResultData { Status = true };
            Assert.True(both.GetOverallStatus());
        }
    }

    public class ResultsDataHelperTests
    {
        private sealed class LoadCase : ILoadCase
        {
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public LoadCaseType LoadType => default;
            public bool IsPermanentRheoligical => false;
            public IList<ILoadOnSurface> LoadsOnSurface => null;
            public IList<ILoadOnLine> LoadsOnLine => null;
            public SyneLin.OpenModel.Loading.LoadCaseSubType SubType => default;
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private sealed class Loading : ILoadingModel
        {
            public INonConformityIssues NonConformityIssues => null;
            public List<ILoadCase> LoadCases { get; set; }
        }

        // load case names by id; no model gives none
        [Fact]
        public void LoadCaseNamesById()
        {
            var model = new SteelStructureModel { Loading = new Loading { LoadCases = new List<ILoadCase> { new LoadCase { Id = 5, Name = "G" }, new LoadCase { Id = 2, Name = "Q" } } } };

            Assert.Equal(new Dictionary<int, string> { [5] = "G", [2] = "Q" }, ResultsDataHelper.GetLoadCasesNames(model));
            Assert.Empty(ResultsDataHelper.GetLoadCasesNames(null));
        }
    }

    public class CodeSettingsDefaultsTests
    {
        // AISC 360: fillet welds phi = 0.75 (LRFD), Omega = 2.00 (ASD); yielding phi = 0.90,
        // Omega = 1.67; class A slip mu = 0.30. AS 4100: mu = 0.35, phi_w = 0.80. CSA S16:
        // phi_w = 0.67. Each read gives a new settings object.
        [Fact]
        public void DefaultsFollowTheCodes()
        {
            var aisc = CodeSettingsAISC.Default;
            Assert.Equal((0.75, 2.0, 0.9, 1.67, 0.3), (aisc.FilletWelds_LRFD, aisc.FilletWelds_ASD, aisc.MaterialFy_Fi_LRFD, aisc.MaterialFy_Omega_ASD, aisc.FrictionCoefficientPbolt));
            Assert.Equal((0.35, 0.8), (CodeSettingsAS.Default.FrictionCoefficientPbolt, CodeSettingsAS.Default.Weld_Fiw));
            Assert.Equal(0.67, CodeSettingsCISC.Default.Weld_Fiw);
            Assert.NotSame(CodeSettingsAISC.Default, CodeSettingsAISC.Default);
        }
    }
}
