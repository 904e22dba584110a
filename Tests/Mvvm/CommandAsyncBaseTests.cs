using System;
using System.Threading.Tasks;
using PrideZa.Mvvm.Command;
using Xunit;

namespace Tests.Mvvm
{
    public class CommandAsyncBaseTests
    {
        // a view's async command (as the new-item wizard's LoadedCommand): a failing execution is
        // caught and logged by Execute, never thrown to the view, and the command stays usable
        [Fact]
        public void FailedExecutionIsCaughtAndTheCommandStaysUsable()
        {
            int runs = 0;
            var command = new AsyncDelegateCommand(_ => { runs++; return Task.FromException(new InvalidOperationException()); });

            Assert.Null(Record.Exception(() => command.Execute(null)));
            Assert.True(command.ExecutionTask.IsFaulted);
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(2, runs);
        }
    }
}
