/*
 * An ICommand that forwards Execute and CanExecute to delegates fixed at construction; with no
 * predicate, the command is always executable. CanExecuteChanged is routed to
 * CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own input events and the
 * command never raises the event itself.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Nexus.Launcher
{
	public class RelayCommand : ICommand
	{
		#region Fields

		readonly Action<object> _execute;
		readonly Predicate<object> _canExecute;

		#endregion // Fields

		#region Constructors

		public RelayCommand(Action<object> execute)
			: this(execute, null)
		{
		}

		public RelayCommand(Action<object> execute, Predicate<object> canExecute)
		{
			// execute is required; canExecute may be null.
			if (execute == null)
				throw new ArgumentNullException("execute");

			_execute = execute;
			_canExecute = canExecute;
		}
		#endregion // Constructors

		#region ICommand Members

		[DebuggerStepThrough]
		public bool CanExecute(object parameter)
		{
			return _canExecute == null || _canExecute(parameter);
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public void Execute(object parameter)
		{
			_execute(parameter);
		}

		#endregion // ICommand Members
	}
}
