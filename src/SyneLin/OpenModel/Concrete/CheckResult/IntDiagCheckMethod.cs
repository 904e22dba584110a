namespace SyneLin.OpenModel.Concrete.CheckResult
{
    public enum IntDiagCheckMethod
    {
        Dogonald,
        Foglia,
        FogliaXY,
        Linear,
        Parabola,
        Hsu,
        NonConvex,
        AxisSequence,
        IntDiag,
        IntOneDiag,
        Response,
        SubResponse,
        PointValue,
        IntDiag_Bc,
        Bc,
        ResponseBc,
    }
}
