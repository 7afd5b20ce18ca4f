/*
 * Holds bindable state for a screen built around one appointment: the appointment passed in on
 * navigation, a chosen date, time and availability entry, and a collection of availability
 * results. Each settable property stores its value and raises a change notification under its own
 * name. InitializeAsync keeps the navigation data only when it is a ConsultorioCitasDiariaModel,
 * then defers to the base class.
 */
using dratatia.movil.Models;
using dratatia.movil.ViewModels.Base;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels
{
    public class InterconsultaViewModel : ViewModelBase
    {
        ConsultorioCitasDiariaModel _cita;
        DateTime _fecha;
        DateTime _hora;
        DisponibilidadResponse _disponibilidadSelect;

        public DisponibilidadResponse DisponibilidadSelect {
            get { return _disponibilidadSelect; }
            set { _disponibilidadSelect = value; OnPropertyChanged(nameof(DisponibilidadSelect)); }
        }
        public DateTime Fecha {
            get { return _fecha; }
            set { _fecha = value; OnPropertyChanged(nameof(Fecha)); }
        }
        public DateTime Hora {
            get { return _hora; }
            set { _hora = value; OnPropertyChanged(nameof(Hora)); }
        }

        public ConsultorioCitasDiariaModel Cita {
            get { return _cita; }
            set { _cita = value; OnPropertyChanged(nameof(Cita)); }
        }
        /// <summary>
        /// Composed once per instance from the configured base URL with the "disponibilidad" suffix
        /// appended.
        /// </summary>
        protected readonly string urlDisponibilidad = $"{AppSettings.BaseURL}disponibilidad";
        ObservableCollection<DisponibilidadResponse> _disponibilidad = new ObservableCollection<DisponibilidadResponse>();
        public ObservableCollection<DisponibilidadResponse> Disponibilidad
        {
            get { return _disponibilidad; }
            set { _disponibilidad = value; OnPropertyChanged(nameof(Disponibilidad)); }
        }
        public override Task InitializeAsync(object navigationData)
        {
            if (navigationData is ConsultorioCitasDiariaModel)
            {
                // Written to the field rather than through Cita, so no change notification is
                // raised for Cita here; other navigation data leaves it unset.
                _cita = (ConsultorioCitasDiariaModel)navigationData;
            }
            return base.InitializeAsync(navigationData);
        }

        public InterconsultaViewModel()
        {
        }
    }
}
