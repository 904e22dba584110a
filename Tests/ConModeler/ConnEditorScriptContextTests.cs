using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using Xunit;
using Fake = Tests.ConModeler.PlateCostEstimatorsWrapperTests.Fake;

namespace Tests.ConModeler
{
    public class ConnEditorScriptContextTests
    {
        // the parts an operation makes are numbered from 1 within that operation; a new context
        // starts with no beam switched off
        [Fact]
        public void PartsAreNumberedWithinTheirOperation()
        {
            var deactivated = new HashSet<int> { 3, 4 };
            var context = new ConnEditorScriptContext(Fake.Of<IConnItemPersitence>(("DeactivatedBeams", (ISet<int>)deactivated)), null);
            Assert.Empty(deactivated);

            context.BeginOperation(5);
            Assert.Equal(1, context.GetPartId());
            Assert.Equal(2, context.GetPartId());

            context.BeginOperation(6);
            Assert.Equal(6, context.CurrentOperationId);
            Assert.Equal(1, context.GetPartId());
        }
    }
}
