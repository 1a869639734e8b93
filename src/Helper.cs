using Shredder.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MahApps.Metro.Controls.Dialogs;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.IO;

namespace BriteMex
{
    public static class Helper
    {
		/// <summary>
		/// Converts a .NET Icon to a WPF ImageSource by passing its handle to CreateBitmapSourceFromHIcon.
		/// </summary>
		/// <param name="vm">WindowViewModel</param>
		/// <param name="icon"></param>
		/// <returns>ImageSource</returns>
		public static System.Windows.Media.ImageSource ToImageSource(this WindowViewModel vm, System.Drawing.Icon icon)
		{
			return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
		}

		/// <summary>
		/// Get the Files in the given path
		/// </summary>
		/// <param name="rootPath">Root Path</param>
		/// <param name="patternMatch">Pattern of Search</param>
		/// <param name="searchOption">Recursive or Not</param>
		/// <returns>FileList</returns>
		public static IEnumerable<string> GetDirectoryFiles(string rootPath, string patternMatch, SearchOption searchOption)
		{
			// The result is a deferred sequence. Files under the root come after those from its
			// subdirectories. An empty or file-less tree yields an empty sequence.
			var foundFiles = Enumerable.Empty<string>();

			if (searchOption == SearchOption.AllDirectories)
			{
				try
				{
					IEnumerable<string> subDirs = Directory.EnumerateDirectories(rootPath);
					// A denied or over-long subdirectory stops the recursion at that level only.
					// The root's own files are still listed below.
					foreach (string dir in subDirs)
					{
						// Add files in subdirectories recursively to the list
						foundFiles = foundFiles.Concat(GetDirectoryFiles(dir, patternMatch, searchOption));
					}

				}
				catch (UnauthorizedAccessException) { }
				catch (PathTooLongException) { }
			}

			try
			{
				// EnumerateFiles is lazy, so files are read when the caller iterates, not inside
				// this try.
				foundFiles = foundFiles.Concat(Directory.EnumerateFiles(rootPath, patternMatch));
			}
			catch (UnauthorizedAccessException) { }
			
			return foundFiles;
		}

		/// <summary>
		/// write a log file, for debug purpose
		/// </summary>
		/// <param name="file">File list to keep in the log</param>
		/// <param name="method">Method use to delete the files</param>
		public static void Log(this WindowViewModel vm, List<string> file, string method)
		{
			// The path is relative to the current working directory, which need not be the program
			// folder. AppendText creates the file if absent.
			string path = Directory.GetCurrentDirectory() + @"\Log.log";
			using (StreamWriter sw = File.AppendText(path))
			{
				// Time and date text follows the current culture.
				sw.WriteLine("Time : {0} - Date : {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
				sw.WriteLine("Method : {0}", method);
				sw.WriteLine("Files : ");
				foreach (string f in file)
				{
					sw.WriteLine(f);
				}
				sw.WriteLine();
			}
		}

		/// <summary>
		/// shut down the computer
		/// </summary>
		/// <param name="vm">WindowViewModel</param>
		public static void ShutdownWhenDone(this WindowViewModel vm)
		{
			// A delay of zero starts shutdown at once. Process.Start returns without waiting for
			// it.
			System.Diagnostics.Process.Start("shutdown.exe", "-s -t 0");
		}
	
		/// <summary>
		///  Will attempt to see the processes locking the path folder provided and will return a list of LockerDetail class.
		/// </summary>
		/// <param name="vm">WindowViewModel</param>
		/// <param name="path">the targeted file</param>
		/// <returns>List<LockerDetails></returns>
		public static async Task<List<ProcessLocker>> GetLockerDetails(this WindowViewModel vm, string path)
		{
			List<ProcessLocker> lockerDetailList = new List<ProcessLocker>();
			// The list is filled only inside this task and read only after the await, so it is
			// never touched from two threads.
			await System.Threading.Tasks.Task.Run(() =>
			{
				try
				{
					foreach (var process in ProcessUtil.WhoIsLocking(path))
					{
						// Keeps each process ID once. If comparing IDs throws, the process is left
						// out rather than risk a duplicate.
						bool isNewProcess = true;
						foreach (ProcessLocker locker in lockerDetailList)
						{
							try
							{
								if (locker.GetProcessId() == process.Id)
								{
									isNewProcess = false;
								}
							}
							catch (System.ComponentModel.Win32Exception) { isNewProcess = false; }
						}

						if (isNewProcess)
						{
							lockerDetailList.Add(new ProcessLocker(process));
						}
					}
				}
				catch (OperationCanceledException) { }
				catch (UnauthorizedAccessException) { }
			});

			return lockerDetailList;
		}

		/// <summary>
		/// Unlock the given path by ending the locking processes and granting full control
		/// </summary>
		/// <param name="vm">WindowViewModel</param>
		/// <param name="path">the targeted file</param>
		/// <param name="lockers">the processes locking the file</param>
		/// <returns></returns>
		public static async Task<bool> Unlock(this WindowViewModel vm, string path, List<ProcessLocker> lockers)
		{
			// A path that is neither file nor directory returns false before any process is ended.
			if (!File.Exists(path) && !Directory.Exists(path))
			{
				return false;
			}
			try
			{
				await System.Threading.Tasks.Task.Run(() =>
				{
					foreach (ProcessLocker locker in lockers)
					{
						// If the process has already exited, skip this locker
						if (locker.GetProcess().HasExited)
							continue;

						locker.GetProcess().Kill();
						// This waits with no timeout. Attributes and access change only after
						// every locker has exited.
						locker.GetProcess().WaitForExit();
					}

				});

				// Removes file attibutes that could prevents file from being deleted
				FileHelper.RemoveHiddenAttribute(path);
				FileHelper.RemoveReadOnlyAttribute(path);

				//Have to unlock, so everyone has full control
				FileHelper.GiveEveryoneFullControl(path);

				return true;
			}
			catch (Exception) { return false; }
		}
    }
}
