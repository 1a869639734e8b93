// Stand-in for WPFFolderBrowser, which no registry serves here: the folder dialog that the
// program calls, done with Windows Forms' FolderBrowserDialog.
using System.Windows.Forms;

namespace WPFFolderBrowser
{
    public class WPFFolderBrowserDialog
    {
        public string Title { get; set; }

        /// <summary>
        /// The chosen folder, once ShowDialog has returned true.
        /// </summary>
        public string FileName { get; set; }

        public bool? ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog { Description = Title })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}
