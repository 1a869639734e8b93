using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace BriteMex
{
    //
    // This a simple command implementation that takes an Action.  It cannot be disabled.
    //

    /// <summary>
    /// Provides a way for us to store commands in the form of store information, eliminating
    /// the need for numerous hanling methods.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Public Events

        // ICommand requires this, but we don't use it, so it starts with an empty delegate.
        public event EventHandler CanExecuteChanged = delegate { };

        #endregion // Public Events

        #region Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RelayCommand(Action action)
        {
            BdlBdw9kBgyiG5PnhN.N18pWpl91NLPNwNJUY.jQtaZv3zyMUF5();

            // A null action is accepted here and only fails, with NullReferenceException, when
            // Execute runs.
            _action = action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanExecute(object parameter)
        {
            // Always enabled. CanExecuteChanged is never raised, so bound controls are never
            // disabled by this command.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute(object parameter)
        {
            // The command parameter is ignored; RelayParameterizedCommand passes it through
            // instead.
            _action();
        }

        #endregion // Public Methods

        #region PrivateMembers

        Action _action;

        #endregion // Private Members
    }
}
