using dratatia.movil.Models;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace dratatia.movil.Controls
{
    /// <summary>
    /// Mapa que muestra como marcadores una lista enlazable de ubicaciones y guarda la ubicación
    /// seleccionada
    /// </summary>
    public class CustomMap : Map
    {
        /// <summary>
        /// Propiedad enlazable de las ubicaciones a mostrar
        /// </summary>
        public static readonly BindableProperty CustomPinsProperty = BindableProperty.Create(
            nameof(CustomPins), typeof(IEnumerable<Location>), typeof(CustomMap), null, propertyChanged: CustomPinsChanged);

        /// <summary>
        /// Propiedad enlazable de la ubicación seleccionada
        /// </summary>
        public static readonly BindableProperty SelectedPinProperty = BindableProperty.Create(
            nameof(SelectedPin), typeof(Location), typeof(CustomMap), null, BindingMode.TwoWay);

        /// <summary>
        /// Getter y Setter de las ubicaciones a mostrar
        /// </summary>
        public IEnumerable<Location> CustomPins
        {
            get => (IEnumerable<Location>)GetValue(CustomPinsProperty);
            set => SetValue(CustomPinsProperty, value);
        }

        /// <summary>
        /// Getter y Setter de la ubicación seleccionada
        /// </summary>
        public Location SelectedPin
        {
            get => (Location)GetValue(SelectedPinProperty);
            set => SetValue(SelectedPinProperty, value);
        }

        /// <summary>
        /// Método que reemplaza los marcadores del mapa por las nuevas ubicaciones
        /// </summary>
        private static void CustomPinsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var mapa = (CustomMap)bindable;
            mapa.Pins.Clear();
            foreach (Location ubicacion in (IEnumerable<Location>)newValue ?? new List<Location>())
            {
                mapa.Pins.Add(new Pin
                {
                    Label = ubicacion.Description,
                    Address = ubicacion.Tipo,
                    Position = ubicacion.Position,
                    Type = PinType.Place
                });
            }
        }
    }
}
