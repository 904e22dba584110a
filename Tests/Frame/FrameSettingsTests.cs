using FrameModeler.ViewModels;
using SyneLin.WsBase;
using Unity;
using Xunit;

namespace Tests.Frame
{
    public class FrameSettingsTests
    {
        // the construction-stage settings edited in the frame modeller go back to the stored
        // record, every one of them, under the record's id; setting a value it already has is no edit
        [Fact]
        public void ConstructionStageSettingsAreWrittenBackToTheRecord()
        {
            // (humidity and zone length go through the unit converters, WPF ones, so they are left out)
            var record = new ConstructionStagesSettingsData { Id = 9, EndOfCuring = 3 };
            var w = new ConstructionStagesSettingsDiWrapper(new UnityContainer());
            w.SetSource(record);
            w.EndOfCuring = 3;
            Assert.False(w.IsChanged);

            w.EndOfCuring = 7;
            w.UseGammalt = !record.UseGammalt;
            w.SubintervalsPerDecade = 12;
            w.NonlinearCreep = !record.NonlinearCreep;
            w.NoTendonExclusion = !record.NoTendonExclusion;
            w.Fix2DRotation = !record.Fix2DRotation;
            w.TypeCombiULS = 11;
            w.TypeCombiSLSChar = 12;
            w.TypeCombiSLSFreq = 13;
            w.TypeCombiSLSQuasiP = 14;
            w.InvalidGlobalTimeAxis = !record.InvalidGlobalTimeAxis;
            w.InvalidBeamHistory = !record.InvalidBeamHistory;
            w.ExistPreTendon = !record.ExistPreTendon;
            w.GammaC_1 = 1.5;
            w.GammaC_2 = 1.6;
            w.AlphaCT_91 = 0.85;
            w.AlphaCT_92 = 0.95;
            Assert.True(w.IsChanged);
            var before = new ConstructionStagesSettingsData
            {
                UseGammalt = record.UseGammalt, NonlinearCreep = record.NonlinearCreep, NoTendonExclusion = record.NoTendonExclusion,
                Fix2DRotation = record.Fix2DRotation, InvalidGlobalTimeAxis = record.InvalidGlobalTimeAxis,
                InvalidBeamHistory = record.InvalidBeamHistory, ExistPreTendon = record.ExistPreTendon,
            };

            w.WriteToSource();
            Assert.Equal(9, record.Id);
            Assert.Equal(7, record.EndOfCuring);
            Assert.Equal(!before.UseGammalt, record.UseGammalt);
            Assert.Equal(12, record.SubintervalsPerDecade);
            Assert.Equal(!before.NonlinearCreep, record.NonlinearCreep);
            Assert.Equal(!before.NoTendonExclusion, record.NoTendonExclusion);
            Assert.Equal(!before.Fix2DRotation, record.Fix2DRotation);
            Assert.Equal(11, record.TypeCombiULS);
            Assert.Equal(12, record.TypeCombiSLSChar);
            Assert.Equal(13, record.TypeCombiSLSFreq);
            Assert.Equal(14, record.TypeCombiSLSQuasiP);
            Assert.Equal(!before.InvalidGlobalTimeAxis, record.InvalidGlobalTimeAxis);
            Assert.Equal(!before.InvalidBeamHistory, record.InvalidBeamHistory);
            Assert.Equal(!before.ExistPreTendon, record.ExistPreTendon);
            Assert.Equal(1.5, record.GammaC_1);
            Assert.Equal(1.6, record.GammaC_2);
            Assert.Equal(0.85, record.AlphaCT_91);
            Assert.Equal(0.95, record.AlphaCT_92);
        }
    }
}
