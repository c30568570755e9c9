using System;
using System.Windows.Input;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel
{
    /// <summary>
    /// A command that relays its execution logic to delegates.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Public Events      
        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Linked to CommandManager, so WPF asks again about every command on each input change
            // rather than only when this command changes.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        #endregion

        #region Properties  
        /// <summary>
        /// The execution logic.
        /// </summary>
        private readonly Action<object> execute;
        /// <summary>
        /// The execution status logic.
        /// </summary>
        private readonly Predicate<object> canExecute;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new command that can always execute.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }


        /// <summary>
        /// Creates a new command.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                // Checked here so a missing action fails when the command is made, not when it is
                // first run.
                throw new ArgumentNullException("execute");
            }            
            this.execute = execute;
            this.canExecute = canExecute;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Determines whether this <see cref="RelayCommand"/> can execute in its current state.
        /// </summary>
        /// <param name="parameter">
        /// Data used by the command. If the command does not require data to be passed, 
        /// this object can be set to null.
        /// </param>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // A command made without a predicate can always run.
            return (canExecute == null) ? true : canExecute(parameter);
        }        

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">
        /// Data used by the command. If the command does not require data to be 
        /// passed, this object can be set to null.
        /// </param>
        public void Execute(object parameter)
        {
            execute(parameter);
        }
        #endregion
    }
}
