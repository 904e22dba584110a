/*
 * Lists three calculation kinds; Linear is zero, so it is the enum's default value.
 */
namespace SyneLin.SolverController {
    public enum CalculationType {
        Linear,
        NLA,
        TA,
    }
}
