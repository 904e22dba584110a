namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// Calculator of the temperatures of the connection parts in fire, chosen by the fire design
    /// settings and their temperature curve (FireDesignService.GetFireTemperatureCalculator); no
    /// caller here calls a member of it yet.
    /// </summary>
    public interface IFireTemperatureCalculator
    {
    }
}
