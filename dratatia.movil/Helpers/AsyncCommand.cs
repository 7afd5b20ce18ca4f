using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace dratatia.movil.Helpers
{
    /// <summary>
    /// Clase AsyncCommand, comando que ejecuta un método asíncrono
    /// </summary>
    public class AsyncCommand : ICommand
    {
        /// <summary>
        /// Método asíncrono que ejecuta el comando
        /// </summary>
        private readonly Func<object, Task> _execute;

        /// <summary>
        /// Evento de cambio de la posibilidad de ejecución; el comando siempre puede ejecutarse
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Constructor de la clase con un método sin parámetro
        /// </summary>
        /// <param name="execute">Método asíncrono a ejecutar</param>
        public AsyncCommand(Func<Task> execute)
        {
            _execute = parameter => execute();
        }

        /// <summary>
        /// Constructor de la clase con un método que recibe el parámetro del comando
        /// </summary>
        /// <param name="execute">Método asíncrono a ejecutar</param>
        public AsyncCommand(Func<object, Task> execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Método que indica si el comando puede ejecutarse
        /// </summary>
        /// <param name="parameter">Parámetro del comando</param>
        /// <returns>Devuelve siempre verdadero</returns>
        public bool CanExecute(object parameter) => true;

        /// <summary>
        /// Método que ejecuta el comando
        /// </summary>
        /// <param name="parameter">Parámetro del comando</param>
        public async void Execute(object parameter)
        {
            await _execute(parameter);
        }
    }
}
