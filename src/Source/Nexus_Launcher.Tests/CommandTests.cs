/*
 * Checks that both command types pass the parameter to their execute delegate and answer
 * CanExecute from their predicate, and that a missing predicate or delegate leaves the command
 * runnable.
 */
using Xunit;

namespace Nexus.Launcher.Tests
{
	public class CommandTests
	{
		[Fact]
		public void RelayCommandRunsItsActionAndAsksItsPredicate()
		{
			object executed = null;
			var command = new RelayCommand(x => executed = x, x => (int)x > 0);

			command.Execute(5);

			Assert.Equal(5, executed);
			Assert.True(command.CanExecute(1));
			Assert.False(command.CanExecute(0));
			Assert.True(new RelayCommand(x => { }).CanExecute(0));
		}

		[Fact]
		public void SimpleCommandRunsItsDelegatesWhenSet()
		{
			object executed = null;
			var command = new SimpleCommand();

			// With no delegates set, Execute must do nothing and CanExecute must return true.
			command.Execute(1);
			Assert.True(command.CanExecute(0));

			command.ExecuteDelegate = x => executed = x;
			command.CanExecuteDelegate = x => (int)x > 0;
			command.Execute(5);

			Assert.Equal(5, executed);
			Assert.False(command.CanExecute(0));
		}
	}
}
