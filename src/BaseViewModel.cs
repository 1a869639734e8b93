/*
 * Gives view models a shared way to tell bound views that a named property changed.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace BriteMex
{
    /// <summary>
    /// A base class for any class that implements 
    /// <see cref="INotifyPropertyChanged"/>.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starting with an empty delegate lets OnPropertyChanged invoke the event without a null
        /// check when nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaseViewModel()
        {
            BdlBdw9kBgyiG5PnhN.N18pWpl91NLPNwNJUY.jQtaZv3zyMUF5();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPropertyChanged(string name)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
