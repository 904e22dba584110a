// Stands in for the Tekla Structures API's position type of a part's extreme points (host program's API).
namespace Tekla.Structures
{
    public enum PositionTypeEnum
    {
        BOX_PLANE,
    }
}
