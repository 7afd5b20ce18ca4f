using Acr.UserDialogs;
using dratatia.movil.ClassApp;
using dratatia.movil.Services;
using dratatia.movil.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    /// <summary>
    /// PÁGINA DE LA AGENDA DE CITAS DEL USUARIO
    /// <para>
    /// Plugin: De terceros <see cref="Plugin.Calendar"/>
    /// </para>
    /// <para>
    /// Github: (<see href="https://github.com/edsnider/AK.Calendar"/>)
    /// </para>
    /// <para>
    /// Documentación: Localizada en la carpeta del proyecto (<see href="/plugin/docs/Plugin.Calendar.md"/>)
    /// </para>
    /// <para>
    /// Ejemplo: Localizada en la carpeta del proyecto (<see href="/plugin/docs/OtrooEjemplo_Archivos/"/>)
    /// </para>
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgendaUserPage : ContentPage
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        AgendaUserViewModel vm;

        /// <summary>
        /// >>INSTANCIA DE LA CLASE <see cref="AgendaUserPage"/><<
        /// <para>
        /// Diseño de página xaml: (<see cref="AgendaUserPage"/>)
        /// </para>
        /// </summary>
        public AgendaUserPage()
        {
            //InitializeComponent Vista las clases AgendaUserPage
            InitializeComponent();

            //Instancia del ViewModel
            vm = new AgendaUserViewModel();

            //Asignar ViewModel
            BindingContext = vm;

            // The device's local clock decides which month and year are loaded first.
            var mesActual = DateTime.Now.Month;
            var añoActual = DateTime.Now.Year;

            //Cargamos las agendas del mes y año actual
            vm.EventAgendaPorMesYAño(mesActual, añoActual, this.Sche);
        }

        /// <summary>
        /// Evento que se da cuando se toca una celda del calendario
        /// <para>
        /// Si el día tocado tiene agendas, muestra un aviso con la cantidad de agendas del día
        /// </para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Schedule_OnCellTapped(object sender, Syncfusion.SfSchedule.XForms.CellTappedEventArgs e)
        {
            // Days with no appointments show no toast, so tapping an empty day gives no feedback
            // at all.
            if (e.Appointments.Count > 0)
            {
                //Cantidad de agendas en un día
                string resumenCitasType = e.Appointments.Count + " agendas en el día.";
                // DependencyService.Get returns null when a platform has no registered IToast
                // implementation, and this call would then throw. The "verdeClaro" key is passed
                // to that platform code as is.
                DependencyService.Get<Interfaces.IToast>().ShowToastCentroColor(resumenCitasType, "verdeClaro");
            }
        }

        /// <summary>
        /// Plantilla del día con el color principal de la aplicación y textos en blanco
        /// </summary>
        private DataTemplate PlantillaDiaColorPrincipal => new DataTemplate(() =>
        {
            //Mes
            var mesTexto = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            // These bindings are plain strings resolved against each day item, so a misspelled
            // property name leaves the label empty without raising any error.
            mesTexto.SetBinding(Label.TextProperty, "MesTexto");

            //Número del día
            var diaNumero = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            diaNumero.SetBinding(Label.TextProperty, "DiaNumero");

            //Nombre del día
            var diaTexto = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            diaTexto.SetBinding(Label.TextProperty, "DiaTexto");

            // The labels always stack in the order month, day number, weekday.
            var contenedor = new StackLayout
            {
                StyleId = "Contenedor",
                Orientation = StackOrientation.Vertical,
                Children = { mesTexto, diaNumero, diaTexto }
            };

            // Each access to this property builds a new DataTemplate, because it is
            // expression-bodied and not a cached instance.
            var frameDias = new Frame
            {
                StyleId = "FrameDias",
                Margin = new Thickness(2),
                Padding = new Thickness(25, 25, 25, 25),
                BorderColor = Color.White,
                CornerRadius = 0f,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Center,
                Content = contenedor
            };
            // A dynamic resource is used so the background follows any runtime change to
            // PrimaryColor, unlike the gray template's fixed hex colour.
            frameDias.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryColor");

            return frameDias;
        });

        /// <summary>
        /// Plantilla del día con fondo gris que ajusta su tamaño al cambiar
        /// </summary>
        private DataTemplate PlantillaDiaGris => new DataTemplate(() =>
        {
            //Mes
            var mesTexto = new Label
            {
                HorizontalOptions = LayoutOptions.Center
            };
            // These paths must stay the same as in the primary-colour template, so both templates
            // can render the same day items.
            mesTexto.SetBinding(Label.TextProperty, "MesTexto");

            //Número del día
            var diaNumero = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center
            };
            diaNumero.SetBinding(Label.TextProperty, "DiaNumero");

            //Nombre del día
            var diaTexto = new Label
            {
                HorizontalOptions = LayoutOptions.Center
            };
            diaTexto.SetBinding(Label.TextProperty, "DiaTexto");

            var contenedor = new StackLayout
            {
                StyleId = "Contenedor",
                Orientation = StackOrientation.Vertical,
                Children = { mesTexto, diaNumero, diaTexto }
            };

            // Both templates share the same margin, padding and border, so switching between them
            // changes only the colour and the resize handling, not the card size.
            var frameDias = new Frame
            {
                StyleId = "FrameDias",
                Margin = new Thickness(2),
                Padding = new Thickness(25, 25, 25, 25),
                BackgroundColor = Color.FromHex("#DADADA"),
                BorderColor = Color.White,
                CornerRadius = 0f,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Center,
                Content = contenedor
            };
            // The template factory runs once for each day it renders, so every frame gets its own
            // subscription to the same page handler.
            frameDias.SizeChanged += FrameDias_SizeChanged;

            return frameDias;
        });
    }
}
