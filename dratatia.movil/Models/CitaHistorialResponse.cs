/*
 * One appointment history row: FechaHoraProgramada text is split into a display time and a
 * year-first date, and the state name is mapped to a color through the constants in
 * EnumEstadoCitas.
 */
using System;
using System.Linq;

namespace dratatia.movil.Models
{
    public class CitaHistorialResponse
    {
        public string FechaHoraRegistro { get; set; }
        public string FechaHoraProgramada { get; set; }
        public string NombreCitaEstado { get; set; }
        public string NombreCompletoPersona { get; set; }
        public string NombreEstablecimiento { get; set; }
        public string NombreServicio { get; set; }
        public string NombreConsultorio { get; set; }
        public string Atencion { get; set; }
        public long CitaId { get; set; }
        public int TipoId { get; set; }
        public int ServicioId { get; set; }
        public int EstablecimientoSaludId { get; set; }
        public Int16 CitaMotivoId { get; set; }
        public string NombreCitaMotivo { get; set; }
        public bool EsMotivoValido { get; set; }
        public string MensajeMotivoNoValido { get; set; }

        public string Hora
        {
            get
            {
                // Takes the text after the second slash, then the part after its first space, then
                // the hour and minute pieces, so a value ending in ' 14:30:00' yields '14:30'; a
                // null value or one without that shape throws.
                var time = FechaHoraProgramada.Split('/')[2].Split(' ')[1].Split(':');
                return time[0] + ":" + time[1];
            }
        }

        public string Fecha
        {
            get
            {
                // Expects day/month/year order and rebuilds it year first without leading zeros,
                // so day '07' and month '03' give '<year>/3/7'; non-numeric parts make
                // Convert.ToInt32 throw.
                var partes = FechaHoraProgramada.Split('/').ToList();

                var d = Convert.ToInt32(partes[0]);
                var m = Convert.ToInt32(partes[1]);
                var y = Convert.ToInt32(partes[2].Split(' ')[0]);
                return y.ToString() + "/" + m.ToString() + "/" + d.ToString();
            }
        }

        public string ColorEstadoCita
        {
            get
            {
                return ObtenerColorEstado(NombreCitaEstado);
            }
        }

        private string ObtenerColorEstado(string citaEstado)
        {
            string color = EnumEstadoCitas.SinColor;
            // The comparison is ordinal and case-sensitive, so only an exact 'ASIGNADA' or
            // 'CANCELADA' gets a color; anything else, null included, gets SinColor.
            if (citaEstado == EnumEstadoCitas.NombreAsignado)
            {
                color = EnumEstadoCitas.ColorAsignado;
            }
            else if (citaEstado == EnumEstadoCitas.NombreCancelada)
            {
                color = EnumEstadoCitas.ColorCancelada;
            }
            return color;

        }

    }
}
