using PrideZa.Mvvm.Command;
using Xunit;

namespace Tests.Mvvm
{
    public class DelegateCommandTests
    {
        // a command runs its action; it is enabled while its predicate (if any) says so, and a
        // command without an action is never enabled
        [Fact]
        public void CommandRunsItsActionWhileItsPredicateAllows()
        {
            int runs = 0;
            bool allowed = false;
            var command = new DelegateCommand(() => runs++, () => allowed);

            Assert.False(command.CanExecute(null));
            allowed = true;
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(1, runs);

            Assert.True(new DelegateCommand(() => { }).CanExecute(null));
            Assert.False(new DelegateCommand(null, () => true).CanExecute(null));
        }
    }
}
