/*
 * Distinguishes whether a reference targets a member or a line.
 */
namespace PrideZa.ZennefenLink.Geometry
{
    internal enum ReferenceType
    {
        member,
        line,
    }
}
