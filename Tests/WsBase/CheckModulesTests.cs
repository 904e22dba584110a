using System;
using SyneLin.WsBase;
using Xunit;

namespace Tests.WsBase
{
    // the module check reads a licensing library beside the suite; none is here, so no module
    // may read as enabled
    public class CheckModulesTests
    {
        private static bool Passes(Func<bool> check)
        {
            try
            {
                return check();
            }
            catch (Exception)
            {
                return false;
            }
        }

        [Fact]
        public void WithoutTheLicensingLibraryNoModuleIsEnabled()
        {
            Assert.False(Passes(() => CheckModules.Check(8)));
            Assert.False(Passes(() => CheckModules.Check(55)));
            Assert.False(Passes(CheckModules.CheckLastRelease));
        }
    }
}
