// Stands in for the UXDivers Grial UI kit (not served here): the converters BooleanToObjectConverter<T>,
// GreaterThanConverter<T>, GreaterThanZeroConverter<T> and LessThanZeroConverter<T>, with only the members
// that dratatia.movil uses.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>Gives TrueValue for true and FalseValue otherwise.</summary>
    public class BooleanToObjectConverter<T> : IValueConverter
    {
        public T TrueValue { get; set; }

        public T FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => IsTrue(value) ? TrueValue : FalseValue;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => Equals(value, TrueValue);

        /// <summary>The condition that picks TrueValue.</summary>
        protected virtual bool IsTrue(object value) => value is bool b && b;

        /// <summary>The value as a number (0 when it is not one).</summary>
        protected static double ToDouble(object value)
            => value is IConvertible convertible ? convertible.ToDouble(CultureInfo.InvariantCulture) : 0d;
    }

    /// <summary>Gives TrueValue when the value is greater than Threshold, FalseValue otherwise.</summary>
    public class GreaterThanConverter<T> : BooleanToObjectConverter<T>
    {
        public double Threshold { get; set; }

        protected override bool IsTrue(object value) => ToDouble(value) > Threshold;
    }

    /// <summary>Gives TrueValue when the value is greater than zero, FalseValue otherwise.</summary>
    public class GreaterThanZeroConverter<T> : BooleanToObjectConverter<T>
    {
        protected override bool IsTrue(object value) => ToDouble(value) > 0;
    }

    /// <summary>Gives TrueValue when the value is less than zero, FalseValue otherwise.</summary>
    public class LessThanZeroConverter<T> : BooleanToObjectConverter<T>
    {
        protected override bool IsTrue(object value) => ToDouble(value) < 0;
    }
}
