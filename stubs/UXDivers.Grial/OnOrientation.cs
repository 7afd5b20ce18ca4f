// Stands in for the UXDivers Grial UI kit (not served here): OnOrientationDouble, OnOrientationThickness,
// OnOrientationLayoutOptions and OnOrientationBool, with only the members that dratatia.movil uses.
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Grial
{
    /// <summary>
    /// A value that depends on the orientation and the idiom. ProvideValue (also with no service provider)
    /// gives a Binding to the value for the current device: the most specific of PortraitPhone /
    /// PortraitTablet, then Portrait, then Default that is set (the text screen is held upright). When none
    /// of them is set, the binding leaves the target property as it is.
    /// </summary>
    public abstract class OnOrientation<T> : IMarkupExtension<Binding> where T : struct
    {
        T? _default, _portrait, _landscape, _portraitPhone, _landscapePhone, _portraitTablet, _landscapeTablet;

        public T Default { get => _default.GetValueOrDefault(); set => _default = value; }

        public T Portrait { get => _portrait.GetValueOrDefault(); set => _portrait = value; }

        public T Landscape { get => _landscape.GetValueOrDefault(); set => _landscape = value; }

        public T PortraitPhone { get => _portraitPhone.GetValueOrDefault(); set => _portraitPhone = value; }

        public T LandscapePhone { get => _landscapePhone.GetValueOrDefault(); set => _landscapePhone = value; }

        public T PortraitTablet { get => _portraitTablet.GetValueOrDefault(); set => _portraitTablet = value; }

        public T LandscapeTablet { get => _landscapeTablet.GetValueOrDefault(); set => _landscapeTablet = value; }

        public Binding ProvideValue(IServiceProvider serviceProvider)
        {
            T? idiomValue = Device.Idiom == TargetIdiom.Tablet ? _portraitTablet : _portraitPhone;
            T? value = idiomValue ?? _portrait ?? _default;
            return new Binding(".", BindingMode.OneWay, new ValueConverter(value), source: string.Empty);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

        /// <summary>Turns the binding's source into the chosen value, or into "do nothing" when there is none.</summary>
        sealed class ValueConverter : IValueConverter
        {
            readonly T? _value;

            public ValueConverter(T? value)
            {
                _value = value;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
                => _value.HasValue ? (object)_value.Value : Binding.DoNothing;

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
                => throw new NotSupportedException();
        }
    }

    public class OnOrientationDouble : OnOrientation<double>
    {
    }

    public class OnOrientationThickness : OnOrientation<Thickness>
    {
    }

    public class OnOrientationLayoutOptions : OnOrientation<LayoutOptions>
    {
    }

    public class OnOrientationBool : OnOrientation<bool>
    {
    }
}
