using dratatia.movil.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using XamForms.Controls;

namespace dratatia.movil.Helpers
{
    /// <summary>
    /// Clase de utilidades que convierte la respuesta de la agenda en las listas de las vistas
    /// </summary>
    public static class AgendaUtils
    {
        /// <summary>
        /// Cultura de los textos de fecha
        /// </summary>
        private static readonly CultureInfo Cultura = new CultureInfo("es-ES");

        /// <summary>
        /// Método que agrupa las citas por día: un día por cada fecha con disponibilidad o con citas
        /// </summary>
        /// <param name="agenda">Respuesta de la agenda</param>
        /// <param name="mostrarFecha">Indica si cada cita muestra su fecha</param>
        /// <returns>Devuelve los días ordenados por fecha</returns>
        public static ObservableCollection<AgendaModel> GetAgenda(AgendaResponseModel agenda, bool mostrarFecha)
        {
            List<DisponibilidadDiariaModel> disponibilidad = agenda.DisponibilidadDiaria ?? new List<DisponibilidadDiariaModel>();
            ObservableCollection<ConsultorioCitasDiariaModel> citas = GetCitas(agenda, mostrarFecha);

            IEnumerable<DateTime> fechas = disponibilidad.Select(d => d.Fecha.Date)
                .Union(citas.Select(c => c.FechaCita.Date))
                .Distinct()
                .OrderBy(f => f);

            var dias = new ObservableCollection<AgendaModel>();
            foreach (DateTime fecha in fechas)
            {
                DisponibilidadDiariaModel dia = disponibilidad.FirstOrDefault(d => d.Fecha.Date == fecha);
                dias.Add(new AgendaModel
                {
                    Fecha = fecha,
                    FechaLarga = Cultura.TextInfo.ToTitleCase(fecha.ToString("dddd, d 'de' MMMM", Cultura)),
                    Porcentaje = dia == null ? string.Empty : $"{dia.PorcentajeDisponible:0}%",
                    Citas = new ObservableCollection<ConsultorioCitasDiariaModel>(citas.Where(c => c.FechaCita.Date == fecha))
                });
            }
            return dias;
        }

        /// <summary>
        /// Método que obtiene las citas ordenadas por fecha y hora
        /// </summary>
        /// <param name="agenda">Respuesta de la agenda</param>
        /// <param name="mostrarFecha">Indica si cada cita muestra su fecha</param>
        /// <returns>Devuelve las citas</returns>
        public static ObservableCollection<ConsultorioCitasDiariaModel> GetCitas(AgendaResponseModel agenda, bool mostrarFecha)
        {
            IEnumerable<ConsultorioCitasDiariaModel> citas = (agenda.ConsultorioCitasDiaria ?? new List<ConsultorioCitasDiariaModel>())
                .OrderBy(c => c.FechaCita.Date)
                .ThenBy(c => c.HoraCita);

            foreach (ConsultorioCitasDiariaModel cita in citas)
            {
                cita.MostrarFecha = mostrarFecha;
            }
            return new ObservableCollection<ConsultorioCitasDiariaModel>(citas);
        }

        /// <summary>
        /// Método que obtiene los días del calendario marcados con el color de su ocupación
        /// </summary>
        /// <param name="agenda">Respuesta de la agenda</param>
        /// <returns>Devuelve los días especiales del calendario</returns>
        public static List<SpecialDate> GetSpecialDateList(AgendaResponseModel agenda)
        {
            return (agenda.DisponibilidadDiaria ?? new List<DisponibilidadDiariaModel>())
                .Select(dia => new SpecialDate(dia.Fecha.Date)
                {
                    BackgroundColor = string.IsNullOrEmpty(dia.ColorOcupacion) ? dia.GetColor : Color.FromHex(dia.ColorOcupacion),
                    Selectable = true
                })
                .ToList();
        }
    }
}
