using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Plugin.Calendar.Controls;

namespace dratatia.movil.Views.Horario
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorarioPage : ContentPage
    {
        public HorarioPage()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }

        /// <summary>
        /// Botón de cierre de la barra de título: regresa a la página anterior
        /// </summary>
        private async void CerrarParametrosBusqueda(object sender, EventArgs e)
        {
            if (Navigation.NavigationStack.Count > 1)
                await Navigation.PopAsync();
        }

        /// <summary>
        /// Toque fuera de los controles o en la lista: quita el foco para cerrar el teclado
        /// </summary>
        private void CerrarTeclado(object sender, EventArgs e)
        {
            Unfocus();
        }

        /// <summary>
        /// El ViewModel no tiene consultorios, así que no hay lista de consultorios que ocultar
        /// </summary>
        private void OcultarPopupConsultorios(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// El ViewModel no tiene consultorios, así que no hay consultorio que cambiar
        /// </summary>
        private void CambiarConsultorios(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// El horario de la fila solo se muestra; el ViewModel no tiene acción para una fila
        /// </summary>
        private void TapGestureRecognizer_Tapped_Horario(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Abre el calendario del mes con los días de no atención (Events) del ViewModel
        /// </summary>
        private async void AbrirCalendarioPopup(object sender, EventArgs e)
        {
            var calendario = new Calendar
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                EventTemplate = new DataTemplate(new EventoTemplate().LoadDataTemplate)
            };
            calendario.SetBinding(Calendar.CultureProperty, new Binding("CultureApp"));
            calendario.SetBinding(Calendar.EventsProperty, new Binding("Events"));

            await Navigation.PushModalAsync(new ContentPage
            {
                Title = "Calendario",
                BindingContext = BindingContext,
                Content = calendario
            });
        }
    }
}
