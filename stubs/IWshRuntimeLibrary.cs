// Stand-in for the COM library IWshRuntimeLibrary (Windows Script Host), which cannot be had
// without COM: only the shortcut calls that the program makes. Save writes the shortcut file
// itself, in the Shell Link (.lnk) format, pointing at the target by its local path.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Description { get; set; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// Returns a shortcut for the given .lnk path; nothing is written until Save.
        /// </summary>
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private const int HasLinkInfo = 0x02, HasName = 0x04, HasWorkingDir = 0x10, IsUnicode = 0x80;
        private const int LinkInfoHeaderSize = 0x1C, VolumeIdSize = 0x11;
        private readonly string _path;

        internal WshShortcut(string path)
        {
            _path = path;
        }

        public string Description { get; set; } = "";
        public string TargetPath { get; set; } = "";
        public string WorkingDirectory { get; set; } = "";

        /// <summary>
        /// Writes the header, a LinkInfo that names the target's local path, the description
        /// and the working directory, overwriting any file at the shortcut's path.
        /// </summary>
        public void Save()
        {
            var basePath = Encoding.Default.GetBytes(TargetPath + "\0");
            var localBasePathOffset = LinkInfoHeaderSize + VolumeIdSize;
            var commonPathSuffixOffset = localBasePathOffset + basePath.Length;

            using (var writer = new BinaryWriter(File.Create(_path)))
            {
                // ShellLinkHeader: size, CLSID, flags, attributes, three times, file size, icon
                // index, show command (normal), hot key and the reserved fields.
                writer.Write(0x4C);
                writer.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
                writer.Write(HasLinkInfo | HasName | HasWorkingDir | IsUnicode);
                writer.Write(0);
                writer.Write(new byte[24]);
                writer.Write(0);
                writer.Write(0);
                writer.Write(1);
                writer.Write(new byte[12]);

                // LinkInfo with a VolumeID (fixed drive, empty label) and the local base path.
                writer.Write(commonPathSuffixOffset + 1);
                writer.Write(LinkInfoHeaderSize);
                writer.Write(1);
                writer.Write(LinkInfoHeaderSize);
                writer.Write(localBasePathOffset);
                writer.Write(0);
                writer.Write(commonPathSuffixOffset);
                writer.Write(VolumeIdSize);
                writer.Write(3);
                writer.Write(0);
                writer.Write(0x10);
                writer.Write((byte) 0);
                writer.Write(basePath);
                writer.Write((byte) 0);

                WriteString(writer, Description);
                WriteString(writer, WorkingDirectory);
                // Terminal block: no extra data follows.
                writer.Write(0);
            }
        }

        private static void WriteString(BinaryWriter writer, string value)
        {
            writer.Write((ushort) value.Length);
            writer.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
