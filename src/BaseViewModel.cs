/*
 * Serves as a base for view models that derive from DependencyObject and raise PropertyChanged.
 * Subclasses call OnPropertyChanged with a lambda such as () => Name; the member name is read from
 * the expression tree and raised as the event's property name. The class also exposes two commands
 * that toggle the application's main window state, plus a helper that shows an OK-only message box
 * with an empty caption.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace EditableGridSettings.Configurations
{
    public class BaseViewModel : DependencyObject, INotifyPropertyChanged
    {

        public void ShowMessageBox(string message)
        {
            MessageBox.Show(message, string.Empty, MessageBoxButton.OK);
        }

        public System.Windows.Input.ICommand Maximice
        {
            get
            {
                // Every read of the property builds a new command object, and each one wraps the
                // same static toggle.
                return new BaseCommand(MaximiceApplication);
            }
        }

        public System.Windows.Input.ICommand Minimice
        {
            get
            {
                return new BaseCommand(MinimiceApplication);
            }
        }


        #region Private Methods

        private static void MaximiceApplication(object parameter)
        {
            // A maximized window returns to Normal, and a Normal or Minimized window becomes
            // Maximized.
            if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
                Application.Current.MainWindow.WindowState = WindowState.Normal;
            else
                Application.Current.MainWindow.WindowState = WindowState.Maximized;
        }

        private static void MinimiceApplication(object parameter)
        {
            // Only a minimized window is restored to Normal; any other state becomes Minimized.
            if (Application.Current.MainWindow.WindowState == WindowState.Minimized)
            {
                Application.Current.MainWindow.WindowState = WindowState.Normal;
            }
            else
            {
                Application.Current.MainWindow.WindowState = WindowState.Minimized;
            }
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> action)
        {
            var propertyName = GetPropertyName(action);
            OnPropertyChanged(propertyName);
        }

        private static string GetPropertyName<T>(Expression<Func<T>> action)
        {
            // The lambda body must be a plain member access; for example, () => a + b is not a
            // MemberExpression and the cast throws. Only the last member's name is kept, so () =>
            // other.Name yields "Name".
            var expression = (MemberExpression)action.Body;
            var propertyName = expression.Member.Name;
            return propertyName;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means that a handler removed between the null
            // check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }


        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
