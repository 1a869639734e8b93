using System;
using System.Linq;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace BriteMex
{
    public static class FileHelper
    {
		/// <summary>
		/// Removes Readonly Attribute form the file if applicable
		/// </summary>
		/// <param name="filePath">File Path</param>
        public static void RemoveReadOnlyAttribute(string filePath)
        {
            var fi = new System.IO.FileInfo(filePath);
            if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
				// Subtracting the flag is only correct because the check above proved the bit is
				// set. Without the check, subtracting ReadOnly from a value lacking it would
				// borrow into and change other attribute bits.
				fi.Attributes -= FileAttributes.ReadOnly;
            }
        }

		/// <summary>
		/// Removes Hidden Attribute form the file if applicable
		/// </summary>
		/// <param name="filePath">File Path</param>
		public static void RemoveHiddenAttribute(string filePath)
		{
			var fi = new System.IO.FileInfo(filePath);
			if ((fi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
			{
				fi.Attributes -= FileAttributes.Hidden;
			}
		}
		
		/// <summary>
		/// Give to everyone the permission to edit the current file.
		/// </summary>
		/// <param name="filePath">File Path</param>
		public static void GiveEveryoneFullControl(string filePath)
		{
			// WorldSid is the Everyone group. It is not domain-relative, so no domain SID is
			// passed.
			var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
			FileSystemAccessRule fileRule = new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow);
			FileSecurity security = new FileSecurity(filePath, AccessControlSections.All);
			// SetAccessRule replaces any existing Allow rule for Everyone instead of adding a
			// second one. Deny rules for other identities stay in force.
			security.SetAccessRule(fileRule);
			File.SetAccessControl(filePath, security);
		}
    }
}
