// Stands in for the host application's SDK: only the members that the plug-in calls.
using System;
using System.Windows.Input;

namespace AudaicaKeyboardCommon.Utilities
{
    /// <summary>
    /// A command that runs its action.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute(parameter);
    }
}
