/*
 * An ICommand whose behavior comes from delegate properties that can be set after construction. A
 * null predicate means always executable, and Execute does nothing while ExecuteDelegate is null.
 * Requery notifications come from CommandManager.
 */
using System;
using System.Windows.Input;

namespace Nexus.Launcher
{
	public class SimpleCommand : ICommand
	{
		public Predicate<object> CanExecuteDelegate { get; set; }
		public Action<object> ExecuteDelegate { get; set; }

		public bool CanExecute(object parameter)
		{
			return CanExecuteDelegate == null || CanExecuteDelegate(parameter);
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public void Execute(object parameter)
		{
			if (ExecuteDelegate != null)
				ExecuteDelegate(parameter);
		}
	}
}
