using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using MahApps.Metro;
using MahApps.Metro.Controls;
using System.Windows.Controls;
using System.Xaml;
using System.IO;
using System.Data.SqlTypes;
using System.Windows.Ink;
using MahApps.Metro.Controls.Dialogs;
using System.Windows.Threading;
using System.Windows.Forms;
using System.IO.Compression;
using System.Management;
using WPFFolderBrowser;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Security.Cryptography;

namespace BriteMex
{
    /// <summary>
    /// Shares its name with System.IO.FileInfo, so code in this namespace that needs the disk type
    /// must write System.IO.FileInfo in full, as FileHelper does.
    /// </summary>
    public class FileInfo
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public ImageSource ImageData { get; set; } // Gets or sets the Image
        public FileInfo() { }
    }
}
