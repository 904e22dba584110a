using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Properties;
using GALVENO.StructModel.CodeEditions;
using SyneLin.WsLibCssService;
using Tests.ConnectionChecks;
using Xunit;

namespace Tests.ConModeler
{
    public class GetProjectInfoHandlerTests
    {
        private static List<Tuple<string, string>> Info(ConnectionHeaderData header) =>
            new GetProjectInfoHandler().GetResponse(InterfaceFake.Of<IConnItemPersitence>(("DataWs", new ConnectionDataContract { HeaderData = header })));

        private static Tuple<string, string> Row(string label, string value) => Tuple.Create(label, value);

        // the project info of a stress-strain connection: the code named with its steel edition,
        // the analysis kind, then whether the load effects are in equilibrium, in that order
        [Fact]
        public void StressConnectionListsCodeWithEditionAnalysisAndEquilibrium()
        {
            var header = new ConnectionHeaderData
            {
                DesignCode = CodeType.EurocodeCenEn,
                AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.eStress,
                CheckEquilibrium = true,
                CodeEditionData = new CodeEditionData { SteelEdition = new SteelCodeEdition("EN 1993-1-8:2005", false) },
            };

            Assert.Equal(new[]
            {
                Row(Resources.DesignCode, SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeECEN + "EN 1993-1-8:2005"),
                Row(Resources.Analysis, Resources.AnalysisType_StresStrain),
                Row(Resources.LoadEffects, Resources.EquilibriumYes),
            }, Info(header));
        }

        // the equilibrium row belongs to stress-strain alone (and says "no" when unchecked); other
        // kinds give two rows, fatigue named from the shared texts, a kind without a name an empty
        // value; a header without editions names the code alone
        [Fact]
        public void OtherAnalysisKindsAndMissingEditionAreShownAsTheyAre()
        {
            Assert.Equal(
                Row(Resources.LoadEffects, Resources.EquilibriumNO),
                Info(new ConnectionHeaderData { DesignCode = CodeType.AISC, AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.eStress })[2]);

            var fatigue = Info(new ConnectionHeaderData { DesignCode = CodeType.AISC, AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.eFatigue });
            Assert.Equal(new[]
            {
                Row(Resources.DesignCode, SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeAmerican),
                Row(Resources.Analysis, PrideZa.Translation.Resources.ProjectData_EC2_CodeENDescriptionControl_fatigue),
            }, fatigue);

            Assert.Equal(
                new[] { Resources.AnalysisType_Stiffness, Resources.AnalysisType_MaxCapacity, Resources.AnalysisType_TotalCapacity, Resources.AnalysisType_FireResistance, Resources.AnalysisType_HorizontalTying, string.Empty },
                new[]
                {
                    ConnectionHeaderData.AnalysisCheckType.eStiffness, ConnectionHeaderData.AnalysisCheckType.eMaxCapacity, ConnectionHeaderData.AnalysisCheckType.eTotalCapacity,
                    ConnectionHeaderData.AnalysisCheckType.eFireResistance, ConnectionHeaderData.AnalysisCheckType.eHorizontalTying, ConnectionHeaderData.AnalysisCheckType.Stability,
                }.Select(kind => Info(new ConnectionHeaderData { AnalysisCheck = kind })).Select(rows => { Assert.Equal(2, rows.Count); return rows[1].Item2; }));
        }
    }
}
