using Acr.UserDialogs;
using dratatia.movil.Services;
using dratatia.movil.ViewModels;
using dratatia.movil.ViewModels.Agenda;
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
        }

        private void LstHorarioM_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Tapping a morning slot clears the afternoon selection, so at most one slot is
            // selected across both lists.
            LstHorarioV.SelectedItem = null;
        }

        private void LstHorarioV_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            LstHorarioM.SelectedItem = null;
        }

        /// <summary>
        /// Ajusta el alto del contenedor de días al alto de la tarjeta del día, sus márgenes y 10 de espacio
        /// </summary>
        private void FrameDias_SizeChanged(object sender, EventArgs e)
        {
            var frame = (Frame)sender;
            ContenedorDias.HeightRequest = frame.Height + frame.Margin.Top + frame.Margin.Bottom + 10;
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
