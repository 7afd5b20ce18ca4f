using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace dratatia.movil.Helpers
{
    /// <summary>
    /// Clase de utilidades de enumerados con atributo Description
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// Método que obtiene las descripciones de un enumerado, en el orden de declaración
        /// </summary>
        /// <param name="tipo">Tipo del enumerado</param>
        /// <returns>Devuelve la lista de descripciones; los nombres sin descripción no se listan</returns>
        public static List<string> GetListaEnumeradosFromDescripcion(Type tipo)
        {
            return tipo.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(campo => campo.GetCustomAttribute<DescriptionAttribute>())
                .Where(atributo => atributo != null)
                .Select(atributo => atributo.Description)
                .ToList();
        }

        /// <summary>
        /// Método que obtiene la descripción de un valor de enumerado
        /// </summary>
        /// <param name="valor">Valor del enumerado</param>
        /// <returns>Devuelve la descripción, o el nombre si no tiene</returns>
        public static string GetEnumDescripcion(this Enum valor)
        {
            DescriptionAttribute atributo = valor.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(campo => campo.GetValue(null).Equals(valor))
                .Select(campo => campo.GetCustomAttribute<DescriptionAttribute>())
                .FirstOrDefault(a => a != null);

            return atributo?.Description ?? valor.ToString();
        }
    }
}
