/*
 * Turns a Boolean unlock state into one of two localized strings from the application resources,
 * for bindings that only read.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;

using xf6jHBc8ue09dtA5v9;

namespace BriteMex
{
    /// <summary>
    /// Converts the unlock state of an item (<see cref="bool"/>) in to a <see cref="string"/>.
    /// </summary>
    public class UnlockStateValueConverter : BaseValueConverter<UnlockStateValueConverter>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UnlockStateValueConverter()
        {
            BdlBdw9kBgyiG5PnhN.N18pWpl91NLPNwNJUY.jQtaZv3zyMUF5();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast to bool, so a null or non-Boolean binding value throws; the key is
            // looked up through the application's merged dictionaries, so the text follows the
            // language that Languages.ApplyLanguage merged.
            if ((bool)value)
                return (string)Application.Current.FindResource(DWQCMF6DuXaaXdlMPV.Merrmku54k(930));
            else
                return (string)Application.Current.FindResource(DWQCMF6DuXaaXdlMPV.Merrmku54k(958));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that writes back through this converter throws.
            throw new NotImplementedException();
        }
    }
}
