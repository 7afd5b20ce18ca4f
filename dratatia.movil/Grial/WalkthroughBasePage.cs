using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Página del recorrido de bienvenida: muestra sus pasos de uno en uno
    /// </summary>
    [ContentProperty(nameof(Steps))]
    public class WalkthroughBasePage : ContentPage
    {
        /// <summary>
        /// Posición del paso visible
        /// </summary>
        private int _posicion = -1;

        /// <summary>
        /// Pasos del recorrido
        /// </summary>
        public IList<View> Steps { get; } = new List<View>();

        /// <summary>
        /// Muestra el primer paso al aparecer la página
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_posicion < 0 && Steps.Count > 0)
            {
                foreach (var paso in Steps.OfType<WalkthroughBaseStepItemTemplate>())
                {
                    paso.OnItemInitialized();
                }
                Mostrar(0);
            }
        }

        /// <summary>
        /// Método que muestra el siguiente paso, o cierra el recorrido después del último
        /// </summary>
        public void MoveNext()
        {
            if (_posicion + 1 < Steps.Count)
            {
                Mostrar(_posicion + 1);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Método que cierra el recorrido
        /// </summary>
        public async void Close()
        {
            if (Navigation.ModalStack.Contains(this))
            {
                await Navigation.PopModalAsync();
            }
            else if (Navigation.NavigationStack.Count > 1)
            {
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Método que cambia el paso visible y avisa a los pasos
        /// </summary>
        /// <param name="posicion">Posición del paso a mostrar</param>
        private void Mostrar(int posicion)
        {
            (Content as WalkthroughBaseStepItemTemplate)?.OnItemDisappearing();
            _posicion = posicion;
            Content = Steps[posicion];
            (Content as WalkthroughBaseStepItemTemplate)?.OnItemAppearing();
        }
    }
}
