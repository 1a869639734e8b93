/*
 * Picks the application's localized string dictionary from the current thread culture and merges
 * it into the application resources, and caches one looked-up string when the class is first used.
 * ApplyLanguage may set the culture first, then swaps the merged dictionary so that resource
 * lookups see the chosen language.
 */
using System;
using System.Threading;
using System.Windows;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace BriteMex
{
    public static class Languages
    {
        public static string langChooseFolder;

        // The dictionary that the last ApplyLanguage call merged.
        private static ResourceDictionary appliedDictionary;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Languages()
        {
            BdlBdw9kBgyiG5PnhN.N18pWpl91NLPNwNJUY.jQtaZv3zyMUF5();

            // Read once, from whatever dictionary is merged at that moment; ApplyLanguage does not
            // update this field afterwards.
            langChooseFolder = (string)Application.Current.FindResource("lang_ChooseFolder");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyLanguage(string cultureName = null)
        {
            if (cultureName != null)
                Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureName);

            ResourceDictionary languageDictionary = new ResourceDictionary();
            // Only the exact names lt-LT and en-US are matched; any other culture, for example
            // de-DE, falls back to the en-US file.
            switch (Thread.CurrentThread.CurrentCulture.ToString())
            {
                case "lt-LT":
                    languageDictionary.Source = new Uri("Source/Localizations/Resources.lt-LT.xaml", UriKind.Relative);
                    break;
                case "en-US":
                    languageDictionary.Source = new Uri("Source/Localizations/Resources.en-US.xaml", UriKind.Relative);
                    break;
                default:
                    languageDictionary.Source = new Uri("Source/Localizations/Resources.en-US.xaml", UriKind.Relative);
                    break;
            }

            // The previous call's dictionary is replaced, so only one stays merged on top of the
            // one App.xaml merges, and key lookups use it.
            Application.Current.Resources.MergedDictionaries.Remove(appliedDictionary);
            Application.Current.Resources.MergedDictionaries.Add(languageDictionary);
            appliedDictionary = languageDictionary;
        }
    }
}
