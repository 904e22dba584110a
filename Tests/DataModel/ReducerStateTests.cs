using System.Collections.Immutable;
using System.Linq;
using PrideZa.Store.Actions;
using PrideZa.Store.Reducers;
using PrideZa.Store.States;
using SyneLin.OpenModel.Message;
using Xunit;

namespace Tests.DataModel
{
    public class ReducerStateTests
    {
        // an edit marks a connection-project change that outlives SetEdited(false) until a
        // not-dirty state is taken; that state keeps IsCalculated
        [Fact]
        public void ProjectChangeLastsUntilNotDirtyState()
        {
            var s = new RState { IsCalculated = true };
            Assert.Same(s, s.GetNotDirtyState());

            s.SetEdited(true);
            s.SetEdited(false);
            Assert.True(s.IsConProjectChange);

            var clean = s.GetNotDirtyState();
            Assert.NotSame(s, clean);
            Assert.False(clean.IsConProjectChange);
            Assert.True(clean.IsCalculated);
        }

        // a copy is made only when some entry is edited; edited entries come back not edited,
        // untouched ones are shared
        [Fact]
        public void ShallowCopyClonesOnlyForEditedEntries()
        {
            var rs = new ReducerState();
            var quiet = new RState();
            rs.States.Add(1, quiet);
            Assert.Same(rs, rs.ShallowCopy());

            var edited = new RState { IsCalculated = true };
            edited.SetEdited(true);
            rs.States.Add(2, edited);
            var copy = rs.ShallowCopy();

            Assert.NotSame(rs, copy);
            Assert.Same(quiet, copy.States[1]);
            Assert.False(copy.States[2].IsEdited);
            Assert.True(copy.States[2].IsCalculated);
            Assert.True(copy.States[2].IsConProjectChange);
        }
    }

    public class MessagesReducerTests
    {
        private static OpenMessage M(string v) => new OpenMessage { PropertyName = "p", Value = v };

        // an import appends only messages not listed yet, each once, after the old ones; an
        // import without messages keeps the list; SetMessages replaces it
        [Fact]
        public void ImportAppendsOnlyNewMessages()
        {
            var state = ImmutableList.Create(M("a"));
            var import = new ImportAction(new BimImportResult { Messages = new OpenMessages { Messages = { M("b"), M("a"), M("b") } } }, false);

            Assert.Equal(new[] { "a", "b" }, MessagesReducer.Invoke(state, import).Select(m => m.Value));
            Assert.Same(state, MessagesReducer.Invoke(state, new ImportAction(new BimImportResult(), false)));
            var set = ImmutableList<OpenMessage>.Empty;
            Assert.Same(set, MessagesReducer.Invoke(state, new SetMessagesAction(set)));
        }
    }
}
