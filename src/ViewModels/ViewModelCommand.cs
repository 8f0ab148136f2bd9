using System;
using System.Windows.Input;

namespace BingoOnTheGo.ViewModels
{
    public delegate bool CanExecuteCommandHandler(object args);
    public delegate void ExecuteCommandHandler(object args);

    /// <summary>
    /// ICommand wrapper around two delegates; with no can-execute handler the command is always
    /// enabled.
    /// </summary>
    public class ViewModelCommand : ICommand
    {
        private readonly ExecuteCommandHandler executeHandler = null;
        private readonly CanExecuteCommandHandler canExecuteHandler = null;

        #region Constructors
        public ViewModelCommand(ExecuteCommandHandler executeHandler)
        {
            this.executeHandler = executeHandler;
        }
        public ViewModelCommand(ExecuteCommandHandler executeHandler,
                                CanExecuteCommandHandler canExecuteHandler)
            : this(executeHandler)
        {
            this.canExecuteHandler = canExecuteHandler;
        }
        #endregion

        /// <summary>
        /// Implements the <see cref="ICommand"/> interface CanExecuteChanged event method
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Implements the <see cref="ICommand"/> interface CanExecute method
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            return (canExecuteHandler == null) || canExecuteHandler(parameter);
        }
        /// <summary>
        /// Implements the <see cref="ICommand"/> interface Execute method
        /// </summary>
        /// <param name="parameter">The args.</param>
        public void Execute(object parameter)
        {
            // Execute does nothing when CanExecute is false, even if a caller invokes it directly.
            if (CanExecute(parameter))
                executeHandler(parameter);
        }

        /// <summary>
        /// Raises the can execute changed.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }
    }
}
