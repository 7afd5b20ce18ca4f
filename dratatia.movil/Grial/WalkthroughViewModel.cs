using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Modelo de la página de recorrido (WalkthroughMinimalPage): cierra o avanza el recorrido
    /// a través de las acciones que la página le entrega.
    /// </summary>
    public class WalkthroughViewModel
    {
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="close">Acción que cierra el recorrido</param>
        /// <param name="moveNext">Acción que muestra el siguiente paso</param>
        public WalkthroughViewModel(Action close, Action moveNext)
        {
            CloseCommand = new Command(close);
            MoveNextCommand = new Command(moveNext);
        }

        /// <summary>
        /// Comando para cerrar el recorrido
        /// </summary>
        public ICommand CloseCommand { get; }

        /// <summary>
        /// Comando para pasar al siguiente paso
        /// </summary>
        public ICommand MoveNextCommand { get; }
    }
}
