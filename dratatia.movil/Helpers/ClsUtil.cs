using System;

namespace dratatia.movil.Helpers
{
    /// <summary>
    /// Clase de utilidades de fechas
    /// </summary>
    public static class ClsUtil
    {
        /// <summary>
        /// Método que obtiene el primer día del mes de una fecha
        /// </summary>
        /// <param name="fecha">Fecha de referencia</param>
        /// <returns>Devuelve el primer día del mes, sin hora</returns>
        public static DateTime GetPrimerDiaMesActual(DateTime fecha)
        {
            return new DateTime(fecha.Year, fecha.Month, 1);
        }

        /// <summary>
        /// Método que obtiene el último día del mes de una fecha
        /// </summary>
        /// <param name="fecha">Fecha de referencia</param>
        /// <returns>Devuelve el último día del mes, sin hora</returns>
        public static DateTime GetUltimoDiaMesActual(DateTime fecha)
        {
            return new DateTime(fecha.Year, fecha.Month, DateTime.DaysInMonth(fecha.Year, fecha.Month));
        }
    }
}
