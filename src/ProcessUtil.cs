/*
 * Asks the Windows Restart Manager which running processes hold a given file, and opens a shell
 * verb on a path. WhoIsLocking starts a session, registers the single file, calls RmGetList once
 * to learn how many entries are needed and again to fill an array of that size, then turns each
 * reported process ID into a Process object. The session is ended whether this succeeds or throws.
 * The nested structs mirror the native layouts that the P/Invoke declarations pass across.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BriteMex
{
    /// <summary>
    /// Provides methods for working with processes.
    /// </summary>
    static partial class ProcessUtil
    {
        /// <summary>
        /// Find out what process(es) have a lock on the specified file.
        /// </summary>
        /// <param name="path">Path of the file.</param>
        /// <returns>Processes locking the file</returns>
        /// <remarks>See also:
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/aa373661(v=vs.85).aspx
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<Process> WhoIsLocking(string path)
        {
            uint handle;
            // The session takes a caller-supplied key string; a fresh GUID gives each call its
            // own.
            string key = Guid.NewGuid().ToString();
            var processes = new List<Process>();

            // A nonzero result means no session was opened, so this throws before the try block
            // and RmEndSession is not called.
            int res = RmStartSession(out handle, 0, key);
            if (res != 0)
                throw new Exception();

            try
            {
                uint pnProcInfoNeeded;
                uint pnProcInfo = 0, lpdwRebootReasons = 0;

                string[] resources = new string[] { path };

                res = RmRegisterResources(handle, (uint)resources.Length, resources, 0, null, 0, null);
                if (res != 0)
                    throw new Exception();

                // The first call passes a zero-length buffer: with no process holding the file it
                // returns 0 and the empty list is returned, and otherwise it returns
                // ERROR_MORE_DATA and sets pnProcInfoNeeded.
                res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, null, ref lpdwRebootReasons);
                if (res == /*ERROR_MORE_DATA*/234)
                {
                    RmProcessInfo[] processInfo = new RmProcessInfo[pnProcInfoNeeded];
                    // The buffer length goes in through pnProcInfo and, on success, comes back as
                    // the number of entries filled, which bounds the loop below; if more processes
                    // appear between the two calls the result is nonzero and an exception is
                    // thrown.
                    pnProcInfo = pnProcInfoNeeded;
                    res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, processInfo, ref lpdwRebootReasons);
                    if (res == 0)
                    {
                        // For example, with two entries reported, the loop calls GetProcessById
                        // for both IDs and skips any that throw ArgumentException.
                        processes = new List<Process>((int)pnProcInfo);
                        for (int i = 0; i < pnProcInfo; i++)
                        {
                            try
                            {
                                processes.Add(Process.GetProcessById(processInfo[i].Process.dwProcessId));
                            }
                            catch (ArgumentException)
                            {
                            } // Process no longer running, that's ok
                        }
                    }
                    else
                        throw new Exception();
                }
                else if (res != 0)
                    throw new UnauthorizedAccessException();
            }
            finally
            {
                // Runs on both success and exception, so a session opened above is always closed.
                RmEndSession(handle);
            }

            return processes;
        }

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        static extern int RmRegisterResources([In] uint dwSessionHandle, [In] uint nFiles, [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 1)] string[] rgsFilenames, [In] uint nApplications, [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Struct, SizeParamIndex = 5)] RmUniqueProcess[] rgApplications, [In] uint nServices, [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 5)] string[] rgsServiceNames);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        static extern int RmStartSession(
            out uint pSessionHandle,
            int dwSessionFlags,
            string strSessionKey
        );

        [DllImport("rstrtmgr.dll")]
        static extern int RmEndSession(uint pSessionHandle);

        [DllImport("rstrtmgr.dll")]
        static extern int RmGetList([In] uint dwSessionHandle, [Out] out uint pnProcInfoNeeded, [In, Out] ref uint pnProcInfo, [In, Out] RmProcessInfo[] rgAffectedApps, [In, Out] ref uint lpdwRebootReasons);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InvokeShellVerb(string path)
        {
            ShellExecuteInfo info = new ShellExecuteInfo();
            // cbSize must hold the marshaled size of the struct, which depends on the character
            // set chosen by CharSet.Auto.
            info.cbSize = Marshal.SizeOf(info);
            info.lpVerb = xf6jHBc8ue09dtA5v9.DWQCMF6DuXaaXdlMPV.Merrmku54k(452);
            info.lpFile = path;
            info.nShow = 5; // SW_SHOW
            info.fMask = 12; // SEE_MASK_INVOKEIDLIST
            // The Boolean result is ignored, so a failure to run the verb is not reported to the
            // caller.
            ShellExecuteEx(ref info);
        }

        // P/Invoke:
        // http://msdn.microsoft.com/en-us/library/windows/desktop/bb762153(v=vs.85).aspx
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        static extern bool ShellExecuteEx(ref ShellExecuteInfo lpExecInfo);

        /// <summary>
        /// Field order and types must match the native SHELLEXECUTEINFO layout; the readonly fields
        /// are never set and are marshaled as zero or null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct ShellExecuteInfo
        {
            public int cbSize;
            public uint fMask;
            readonly IntPtr hwnd;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpVerb;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpFile;
            [MarshalAs(UnmanagedType.LPTStr)]
            readonly string lpParameters;
            [MarshalAs(UnmanagedType.LPTStr)]
            readonly string lpDirectory;
            public int nShow;
            readonly IntPtr hInstApp;
            readonly IntPtr lpIDList;
            [MarshalAs(UnmanagedType.LPTStr)]
            readonly string lpClass;
            readonly IntPtr hkeyClass;
            readonly uint dwHotKey;
            readonly IntPtr hIcon;
            readonly IntPtr hProcess;
        }

        /// <summary>
        /// Matches RM_UNIQUE_PROCESS: a process ID plus its start time.
        /// </summary>
        struct RmUniqueProcess
        {
            internal readonly int dwProcessId;

            readonly System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        /// <summary>
        /// RM_APP_TYPE, the kind of application that holds the file. It is int-sized and not read
        /// here.
        /// </summary>
        enum RmAppType
        {
        }

        /// <summary>
        /// The fixed-size string fields of 256 and 64 characters keep the struct's size equal to
        /// the native one, so RmGetList can fill an array of them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct RmProcessInfo
        {
            internal RmUniqueProcess Process;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            readonly string strAppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            readonly string strServiceShortName;
            readonly RmAppType ApplicationType;
            readonly uint AppStatus;
            readonly uint TSSessionId;
            [MarshalAs(UnmanagedType.Bool)]
            readonly bool bRestartable;
        }
    }
}
