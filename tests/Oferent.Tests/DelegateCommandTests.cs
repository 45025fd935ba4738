/*
 * Checks that DelegateCommand raises CanExecuteChanged from inside CanExecute, and only when the
 * answer differs from the answer of the previous call.
 */
using Oferent.Helpers;
using Xunit;

namespace Oferent.Tests
{
    public class DelegateCommandTests
    {
        [Fact]
        public void CanExecuteChangedIsRaisedOnlyWhenTheAnswerChanges()
        {
            bool allowed = true;
            var command = new DelegateCommand(x => { }, x => allowed);
            int raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            // The first true answer already raises once, so the command does not start out
            // remembering true.
            Assert.True(command.CanExecute(null));
            Assert.Equal(1, raised);
            Assert.True(command.CanExecute(null));
            Assert.Equal(1, raised);

            allowed = false;
            Assert.False(command.CanExecute(null));
            Assert.Equal(2, raised);
            Assert.False(command.CanExecute(null));
            Assert.Equal(2, raised);
        }
    }
}
