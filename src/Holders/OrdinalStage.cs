/*
 * Names five ordered stages valued one to five; zero matches no member.
 */
namespace Holders
{
    internal enum OrdinalStage : uint
    {
        StageOne = 1u,
        StageTwo = 2u,
        StageThree = 3u,
        StageFour = 4u,
        StageFive = 5u,
    }
}
