/*
 * Wraps a Process together with the path and file name of its executable, looked up through a WMI
 * query when the object is built. The constructor queries the path by process ID, stores it only
 * when it is non-empty, then derives the file name from the stored path. The getters return these
 * cached values without querying again.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;

namespace BriteMex
{
    /// <summary>
    /// Provides information about a process that is locking a particular file.
    /// </summary>
    public class ProcessLocker
    {
        private readonly Process _process;
        private string _fileName;
        private string _filePath;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ProcessLocker(Process process)
        {
            BdlBdw9kBgyiG5PnhN.N18pWpl91NLPNwNJUY.jQtaZv3zyMUF5();

            _process = process;
            // When the query yields an empty string, _filePath stays null, and Path.GetFileName
            // then gives null for _fileName.
            SetFilePath(GetExecutablePath(process.Id));
            SetFileName(Path.GetFileName(_filePath));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetFileName(string value)
        {
            _fileName = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetFilePath(string value)
        {
            // Null or empty values are ignored, leaving the field unchanged.
            if (!string.IsNullOrEmpty(value))
                _filePath = value;
        }

        /// <summary>
        /// Uses a WMI query to get the process executable.
        /// </summary>
        /// <param name="id">Process ID of the process to query</param>
        /// <returns>Path of the process executable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetExecutablePath(int id)
        {
            string path = "";
            // Only Win32Exception is caught here; any other exception from the WMI query
            // propagates to the constructor's caller.
            try
            {
                string query = "SELECT ExecutablePath FROM Win32_Process WHERE ProcessID = " + id;
                using (var searcher = new ManagementObjectSearcher(query))
                {
                    using (ManagementObjectCollection results = searcher.Get())
                    {
                        // A process ID matches at most one running process, so only the first
                        // result is read; with no match the path stays empty.
                        ManagementObject result = results.Cast<ManagementObject>().FirstOrDefault();
                        if (result != null)
                        {
                            path = (string)result[xf6jHBc8ue09dtA5v9.DWQCMF6DuXaaXdlMPV.Merrmku54k(620)];
                        }
                    }
                }
            }
            catch (Win32Exception)
            {
                // Path will be empty string
            }

            return path;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetFileName()
        {
            return _fileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetFilePath()
        {
            return _filePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int GetProcessId()
        {
            return _process.Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Process GetProcess()
        {
            return _process;
        }
    }
}
