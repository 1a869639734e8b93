namespace BriteMex
{
    /// <summary>
    /// Process-wide static state, shared by every caller. The initializers are the start-up
    /// defaults. defaultLanguage has no initializer, so it is null until something sets it.
    /// </summary>
    public static class SettingsData
    {
		/// <summary>
		/// Choice made by user about the default method to use
		/// </summary>
		public static int defaultMethod { get; set; } = 1;
		/// <summary>
		/// Choice made by user about the default language of the application
		/// </summary>
		public static string defaultLanguage { get; set; }
		/// <summary> 
		/// Choice made by user to unlock read-only and hidden files and folders 
		/// </summary>
		public static bool unlockFile { get; set; } = false;
		/// <summary> 
		/// Choice made by user to auto save report 
		/// </summary>
		public static bool autoSaveReport { get; set; } = true;
		/// <summary> 
		/// Choice made by user to auto shut down the application after job is finished
		/// </summary>
		public static bool autoShutdownWhenDone { get; set; } = false;
		/// <summary> 
		/// Choice made by user to check for update when the application starts
		/// </summary>
		public static bool autoCheckUpdate { get; set; } = false;
		/// <summary> 
		/// Choice made by user to let the file be addable to the WINDOWS SendTo context menu
		/// </summary>
		public static bool addToSendto { get; set; } = false;
		/// <summary>
		///  Link to the program version
		/// </summary>
		public static string linkUpdate = "https://pastebin.com/raw/PASTE_ID";
		/// <summary>
		/// Link to the program software
		/// </summary>
		public static string linkDownload = "https://mega.nz/#!FILE_ID!FILE_KEY";

	}
}
