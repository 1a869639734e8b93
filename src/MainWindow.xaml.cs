using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

namespace BriteMex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            var viewModel = new WindowViewModel(DialogCoordinator.Instance, this);
            DataContext = viewModel;
            // The command-line paths are added once the window is up, as LoadCommand expects.
            Loaded += (sender, e) => viewModel.LoadCommand.Execute(null);
        }
    }
}
