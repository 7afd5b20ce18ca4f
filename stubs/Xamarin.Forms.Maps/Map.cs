// Stand-in for Xamarin.Forms.Maps (not served here): a Map that holds its pins and, as its
// VisibleRegion, the region of its last MoveToRegion. With no map to draw, it shows a one-line
// summary of its centre and pins, kept up to date as they change.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "{0:0.######}, {1:0.######}", Latitude, Longitude);
    }

    public struct Distance
    {
        const double MetrosPorMilla = 1609.344;

        Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromMiles(double miles) => new Distance(miles * MetrosPorMilla);
    }

    public sealed class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }

        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public enum MapType
    {
        Street
    }

    public class Pin : BindableObject
    {
        public static readonly BindableProperty LabelProperty =
            BindableProperty.Create(nameof(Label), typeof(string), typeof(Pin), default(string));

        public static readonly BindableProperty AddressProperty =
            BindableProperty.Create(nameof(Address), typeof(string), typeof(Pin), default(string));

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(Position), typeof(Pin), default(Position));

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set => SetValue(AddressProperty, value);
        }

        public Position Position
        {
            get => (Position)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        /// <summary>
        /// Type is a plain property here, so setting it raises no PropertyChanged, unlike the
        /// library's bindable Type.
        /// </summary>
        public PinType Type { get; set; }
    }

    public enum PinType
    {
        Generic,
        Place
    }

    /// <summary>
    /// The library's Map is a View drawn by a native map; this stub is a ContentView whose only
    /// content is a Label holding a text summary of the region and pins.
    /// </summary>
    public class Map : ContentView
    {
        public static readonly BindableProperty MapTypeProperty =
            BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);

        readonly ObservableCollection<Pin> pins = new ObservableCollection<Pin>();
        readonly Label resumen = new Label();

        public Map()
        {
            pins.CollectionChanged += OnPinsChanged;
            Content = resumen;
            Resumir();
        }

        public MapType MapType
        {
            get => (MapType)GetValue(MapTypeProperty);
            set => SetValue(MapTypeProperty, value);
        }

        public IList<Pin> Pins => pins;

        /// <summary>The region of the last MoveToRegion (null before the first).</summary>
        public MapSpan VisibleRegion { get; private set; }

        /// <summary>
        /// VisibleRegion is set here at once by MoveToRegion; in the library the native renderer
        /// sets it as the map's shown area changes.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
            OnPropertyChanged(nameof(VisibleRegion));
            Resumir();
        }

        void OnPinsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Pin pin in e.OldItems)
                    pin.PropertyChanged -= OnPinPropertyChanged;
            if (e.NewItems != null)
                foreach (Pin pin in e.NewItems)
                    pin.PropertyChanged += OnPinPropertyChanged;
            Resumir();
        }

        void OnPinPropertyChanged(object sender, PropertyChangedEventArgs e) => Resumir();

        void Resumir()
        {
            var texto = VisibleRegion == null
                ? "Mapa"
                : string.Format(CultureInfo.InvariantCulture, "Mapa: centro {0} (radio {1:0} m)", VisibleRegion.Center, VisibleRegion.Radius.Meters);
            if (pins.Count > 0)
                texto += "; pines: " + string.Join("; ", pins.Select(p => $"{p.Label} ({p.Position})"));
            resumen.Text = texto;
        }
    }
}
