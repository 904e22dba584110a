namespace SyneLin.DRDesign
{
    /// <summary>
    /// Parameters of the reinforcement laid around a device; the reinforcement operation group made
    /// by that command carries them as an attribute (the hook normal of its bars is reversed).
    /// </summary>
    public interface IReinfAroundDeviceParam
    {
    }
}
