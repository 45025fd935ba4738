/*
 * Command that forwards Execute to a supplied action and CanExecute to a supplied predicate. It
 * raises CanExecuteChanged through RaiseCanExecuteChanged, or when the predicate's answer changes.
 */
using System;
using System.Windows.Input;

namespace Oferent.Helpers
{
    public class DelegateCommand : ICommand
    {
        private Action<object> executeAction;
        private Func<object, bool> canExecute;


        /// <summary>
        /// Holds the last CanExecute result. It starts false, so a first true result also raises
        /// CanExecuteChanged.
        /// </summary>
        bool canExecuteCache;

        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecute)
        {
            this.executeAction = executeAction;
            this.canExecute = canExecute;
        }

        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // The predicate runs on every query; the cache only detects a change between two
            // calls.
            bool temp = canExecute(parameter);

            if (canExecuteCache != temp)
            {
                canExecuteCache = temp;
                if (CanExecuteChanged != null)
                {
                    CanExecuteChanged(this, new EventArgs());
                }
            }

            return canExecuteCache;
        }

        public void Execute(object parameter)
        {
            executeAction(parameter);
        }
    }
}
