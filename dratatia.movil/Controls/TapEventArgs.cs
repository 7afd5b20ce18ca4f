using System;
using Xamarin.Forms.Maps;

namespace dratatia.movil.Controls
{
    /// <summary>
    /// Datos del toque sobre un mapa: la posición tocada
    /// </summary>
    public class TapEventArgs : EventArgs
    {
        /// <summary>
        /// Posición tocada
        /// </summary>
        public Position Position { get; }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="position">Posición tocada</param>
        public TapEventArgs(Position position)
        {
            Position = position;
        }
    }
}
