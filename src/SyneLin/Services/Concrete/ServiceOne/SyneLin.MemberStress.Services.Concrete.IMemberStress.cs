namespace SyneLin.Services.Concrete.ServiceOne
{
    // $-PUB_START-$

    /// <summary>
    /// Interface for member stress checks.
    /// </summary>
    public interface IMemberStress
    {
        /// <summary>
        /// Runs the calculation.
        /// </summary>
        void Run();
    }

    // $-PUB_END-$
}
