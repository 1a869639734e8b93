/*
 * Plain data holder pairing a file's name and path with a display image.
 */
using System.Windows.Media;

namespace BriteMex
{
    /// <summary>
    /// Within BriteMex this name hides System.IO.FileInfo, so that type needs its full name.
    /// </summary>
    public class FileInfo
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public ImageSource ImageData { get; set; } // Gets or sets the Image
        public FileInfo() { }
    }
}
