using System;
using CI.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using Xunit;

namespace Tests.Concrete
{
    public class CombiSectionExtremeTests
    {
        // the fatigue slots appear only when filled, each followed by " - "; an empty ULS slot is
        // Nil; the fire slot is the last of the fixed slots; a name set for a type whose flag is
        // off is not shown; a type outside the eight slots is refused
        [Fact]
        public void DescriptionShowsFilledOptionalSlotsAndFixedSlotsInOrder()
        {
            var extreme = new CombiSectionExtreme(new StandardSlabExtreme());
            Assert.False(extreme.IsFilled);

            extreme.SetName(CombinationType.ULS_FatigueCyclic, "FC1");
            extreme[CombinationType.ULS_FatigueCyclic] = true;
            extreme.SetName(CombinationType.Fire, "R60");
            extreme[CombinationType.Fire] = true;
            extreme.SetName(CombinationType.SLS, "K1");

            Assert.True(extreme.IsFilled);
            Assert.False(extreme[CombinationType.SLS]);
            Assert.Equal("Nil - FC1 - Nil - Nil - Nil - R60", extreme.GetDescription());

            Assert.Throws<NotSupportedException>(() => extreme[CombinationType.Prestressing]);
            Assert.Throws<NotSupportedException>(() => extreme.SetName(CombinationType.FatigueMax, "x"));
        }
    }
}
