/*
 * States whether a calculation case load is given as Load (0) or Percentage (1).
 */
namespace SyneLin.Connections.Model
{
    public enum CalcCaseLoadType
    {
        Load = 0,
        Percentage = 1
    }
}
