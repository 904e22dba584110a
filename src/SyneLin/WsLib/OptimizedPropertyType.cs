/*
 * Property value kinds numbered from 1: Integer 1, Double 2, Boolean 3; the default value 0 names
 * none of them.
 */
namespace SyneLin.WsLib
{
    public enum OptimizedPropertyType
    {
        Integer = 1,
        Double,
        Boolean,
    }
}
