using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using System.Windows.Markup;

namespace BriteMex
{
    // This class allows us to implement a converter without having to declare the actual converter in
    // the resources element of the XAML file.

    /// <summary>
    /// The base value converter for all value converter objects in the application.
    /// </summary>
    /// <typeparam name="T">Type of the value converter</typeparam>
    public abstract class BaseValueConverter<T> : MarkupExtension, IValueConverter
        where T : class, new()
    {
        // A static instance of our value converter
        private static T Converter;

        /// <summary>
        /// Converter is static in a generic class, so each closed type such as
        /// BaseValueConverter&lt;UnlockStateValueConverter&gt; holds its own single instance.
        /// ProvideValue creates it on first use and returns it to every XAML use of that converter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static BaseValueConverter()
        {
            BdlBdw9kBgyiG5PnhN.N18pWpl91NLPNwNJUY.jQtaZv3zyMUF5();
        }

        /// <summary>
        /// XAML constructs a T for each markup use, but ProvideValue hands out the shared instance
        /// instead. Converters therefore must keep no per-use state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected BaseValueConverter()
        {
            BdlBdw9kBgyiG5PnhN.N18pWpl91NLPNwNJUY.jQtaZv3zyMUF5();
        }

        /// <summary>
        /// Used for converting the value.
        /// </summary>
        /// <param name="value">Value in the target type</param>
        /// <param name="targetType">Data binding source type</param>
        /// <param name="parameter">Argument to be passed to the converter</param>
        /// <param name="culture">Culture of the converter</param>
        /// <returns>The converted value</returns>
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// Abstract, so every converter must supply it, even one that only throws for one-way
        /// bindings.
        /// </summary>
        public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// Overrides the default method for parsing markup extensions andreturns the converter 
        /// object to use as a value.
        /// </summary>
        /// <param name="serviceProvider">Provides services for some MarkupExtension classes</param>
        /// <returns>The object to provide</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // A lazy initializer
            return Converter ?? (Converter = new T());
        }
    }
}
