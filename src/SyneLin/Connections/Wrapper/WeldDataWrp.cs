using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
    /// <summary>Exposes a stored weld (<see cref="WeldData"/>) to scripts; every property passes straight through to the data.</summary>
    public class WeldDataWrp : ConnectionParamWrapper<WeldData>, IWeldDataParam
    {
        public WeldDataWrp(IConnectionScriptEngine engine, WeldData data)
            : base(engine, data)
        {
        }

        public WeldTypeCode WeldType => Data.WeldType;

        public string WeldMaterialName => Data.WeldMaterialName;

        public double Size => Data.Size;

        public double BeginOffset => Data.BeginOffset;

        public double EndOffset => Data.EndOffset;

        public double IntermittentLength => Data.IntermittentLength;

        public double IntermittentGap => Data.IntermittentGap;

        public void SetWeldType(WeldTypeCode weldTypeCode)
        {
            Data.WeldType = weldTypeCode;
        }
    }
}
