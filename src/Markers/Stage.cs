/*
 * Four ordered steps numbered 1 to 4; the default value 0 names none.
 */
namespace Markers
{
    internal enum Stage : uint
    {
        Step1 = 1u,
        Step2 = 2u,
        Step3 = 3u,
        Step4 = 4u,
    }
}
