/*
 * Adapts delegates to the ICommand interface so view models can expose actions to bindings. The
 * generic class casts the command parameter to T before calling its delegates, while the
 * non-generic class passes the parameter through as object. CanExecute returns true when no
 * predicate was supplied. Neither class raises its CanExecuteChanged event.
 */
using System;
using System.Windows.Input;

namespace EditableGridSettings.Configurations
{
    public class BaseCommand<T> : ICommand
    {
        private readonly Action<T> _command;
        private readonly Predicate<T> _canExecute;

        public BaseCommand(Action<T> command, Predicate<T> canExecute = null)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            
            _canExecute = canExecute;
            _command = command;
        }

        #region ICommand Members

        public void Execute(object parameter)
        {
            // The cast throws InvalidCastException when the parameter is not a T. For a value-type
            // T, a null parameter throws NullReferenceException instead.
            _command((T)parameter);
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate means the command can always run, and in that case the parameter is
            // never cast.
            return _canExecute == null || _canExecute((T)parameter);
        }

        public event EventHandler CanExecuteChanged;
        #endregion
    }

    public class BaseCommand : ICommand
    {
        private readonly Action<object> _command;
        private readonly Predicate<object> _canExecute;

        public BaseCommand(Action<object> command, Predicate<object> canExecute = null)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            _canExecute = canExecute;
            this._command = command;
        }

        #region ICommand Members

        public void Execute(object parameter)
        {
            this._command(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return this._canExecute == null || this._canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged;
        #endregion
    }
}
