using System;
using ConModeler.ConnectionPlugIn;
using Xunit;

namespace Tests.ConModeler
{
    public class TaskTableTests
    {
        // a transaction id "task|name" decodes back to its task and name; one with more or fewer
        // parts, or an unknown task, does not
        [Fact]
        public void TransactionIdDecodesBackToTaskAndName()
        {
            Assert.True(TaskTable.TryDecodeTransaction("connCheck|Plate 1", out Tuple<TaskIdent, string> decoded));
            Assert.Equal(TaskIdent.connCheck, decoded.Item1);
            Assert.Equal("Plate 1", decoded.Item2);

            Assert.False(TaskTable.TryDecodeTransaction("connCheck|a|b", out decoded));
            Assert.False(TaskTable.TryDecodeTransaction("connCheck", out decoded));
            Assert.False(TaskTable.TryDecodeTransaction("noSuchTask|a", out decoded));
            Assert.Null(decoded.Item2);
        }
    }
}
