/*
 * States whether a timber tongue plate arrangement is Single (0) or Double (1).
 */
namespace SyneLin.Connections.Data
{
    public enum TimberTonguePlateType
    {
        Single = 0,
        Double = 1
    }
}
