using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Wrapper;
using Xunit;

namespace Tests.Connections
{
    public class MemberLatTorRestraintWrpTests
    {
        internal sealed class RecordingEngine : IConnectionScriptEngine
        {
            public readonly List<string> Asked = new List<string>();
            public IScriptExecutionContext Context => null;
            public object Evaluate(string script) => null;
            public IConnectionModel Execute(IScriptExecutionContext context, string actionScript) => null;
            public object GetValueFromModel(string script) { Asked.Add(script); return null; }
            public IEnumerable<T> GetArrayFromModel<T>(string script) { Asked.Add(script); return null; }
            public void Dispose() { }
        }

        // a script editing the restraint through the wrapper changes the stored operation, each setting under its own name
        [Fact]
        public void SettingsWrittenThroughTheWrapperLandInTheOperation()
        {
            var data = new MemberLatTorRestraintData();
            var wrp = new MemberLatTorRestraintWrp(new RecordingEngine(), data)
            {
                FullPlateLength = true,
                RestraintXposition = 0.2,
                RestraintLength = 0.8,
                RestraintType = RestraintType.Discrete,
                DiscreteSpacing = 0.25,
                TorsionalRestraintType = SupportTypeInDirrection.Rigid,
                TorsionalRestraintStiffness = 11,
                LateralRestraintType = SupportTypeInDirrection.Free,
                LateralRestraintStiffness = 22,
                DesignMemberId = 4,
                Name = "LTR1",
            };

            Assert.True(data.FullPlateLength);
            Assert.Equal(0.2, data.RestraintXposition);
            Assert.Equal(0.8, data.RestraintLength);
            Assert.Equal(RestraintType.Discrete, data.RestraintType);
            Assert.Equal(0.25, data.DiscreteSpacing);
            Assert.Equal(SupportTypeInDirrection.Rigid, data.TorsionalRestraintType);
            Assert.Equal(11, data.TorsionalRestraintStiffness);
            Assert.Equal(SupportTypeInDirrection.Free, data.LateralRestraintType);
            Assert.Equal(22, data.LateralRestraintStiffness);
            Assert.Equal(4, data.DesignMemberId);
            Assert.Equal("LTR1", data.Name);
            Assert.Equal(0.25, wrp.DiscreteSpacing);
        }

        // the restrained plate is looked up in the model by the path the operation stores; an unresolved plate is asked again
        [Fact]
        public void SupportedPlateIsResolvedFromTheStoredPath()
        {
            var engine = new RecordingEngine();
            var wrp = new MemberLatTorRestraintWrp(engine, new MemberLatTorRestraintData { SupportedPlate = "Plates[3]" });

            Assert.Null(wrp.SupportedPlate);
            Assert.Null(wrp.SupportedPlate);
            Assert.Equal(new[] { "Plates[3]", "Plates[3]" }, engine.Asked);
        }
    }
}
