/*
 * Builds, in code, the item template for a list of appointments on this page. CrearPlantillaCita
 * wraps CrearCeldaCita as a DataTemplate factory, so a new cell is built for each displayed item.
 * Each cell is a two-column grid of labels whose text, colour and visibility come from bindings to
 * properties of the item. Named styles are looked up through ObtenerRecurso, first in this page's
 * resources and then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using UXDivers.Grial;
using FFImageLoading.Transformations;   

namespace dratatia.movil.Views.Cita
{
    public partial class BusquedaPacientePage : ContentPage
    {
        /// <summary>
        /// Passing the method rather than a cell means the list calls CrearCeldaCita every time it
        /// needs a new cell, so no view instance is shared between rows.
        /// </summary>
        private DataTemplate CrearPlantillaCita()
        {
            return new DataTemplate(CrearCeldaCita);
        }

        /// <summary>
        /// The result is read once, when the cell is built, so a resource replaced afterwards is
        /// not picked up by styles obtained here.
        /// </summary>
        private object ObtenerRecurso(string clave)
        {
            object valor;
            // Page resources take precedence: if both dictionaries hold the same key, the page's
            // value is returned.
            if (Resources != null && Resources.TryGetValue(clave, out valor))
                return valor;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(clave, out valor))
                return valor;
            // A null result combined with the callers' `as Style` leaves Style null, so the grid
            // or label falls back to its default look.
            return null;
        }

        private ViewCell CrearCeldaCita()
        {
            var grid = new Grid
            {
                Padding = new Thickness(5),
                ColumnSpacing = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                Style = ObtenerRecurso("ResponsiveLandscapeMarginStyle") as Style
            };
            // The first column is as wide as its widest content, either the icon with the time or
            // the date. The second column takes all remaining width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Row 0 is fixed at 25 units. Row 1 sizes to its content, so a hidden date or an empty
            // patient name can shrink it.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var horaLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(horaLayout, 0);
            Grid.SetColumn(horaLayout, 0);

            var iconoLabel = new Label
            {
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "\uE9EA",
                VerticalOptions = LayoutOptions.StartAndExpand,
                WidthRequest = 24
            };
            // Unlike ObtenerRecurso, a dynamic resource follows later changes to the
            // "FontIconFill" entry.
            iconoLabel.SetDynamicResource(VisualElement.StyleProperty, "FontIconFill");
            // The icon glyph is fixed, and only its colour changes per item through the
            // GetTipoCita binding.
            iconoLabel.SetBinding(Label.TextColorProperty, "GetTipoCita");
            horaLayout.Children.Add(iconoLabel);

            var horaLabel = new Label
            {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            horaLabel.SetBinding(Label.TextProperty, "HoraCita");
            horaLayout.Children.Add(horaLabel);
            grid.Children.Add(horaLayout);

            var fechaLabel = new Label
            {
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.End
            };
            Grid.SetRow(fechaLabel, 1);
            Grid.SetColumn(fechaLabel, 0);
            // When MostrarFecha is false, the date label is hidden and the left column narrows to
            // the width of the time row.
            fechaLabel.SetBinding(VisualElement.IsVisibleProperty, "MostrarFecha");
            fechaLabel.SetBinding(Label.TextProperty, "GetFechaCita");
            grid.Children.Add(fechaLabel);

            var datosLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(datosLayout, 0);
            Grid.SetColumn(datosLayout, 1);

            // StartAndExpand makes the document label take the spare width, which pushes the
            // schedule and state labels to the right end.
            var documentoLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = ObtenerRecurso("LabelBoldStyle") as Style,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            documentoLabel.SetBinding(Label.TextProperty, "NumeroDocumento");
            datosLayout.Children.Add(documentoLabel);

            // The right margin of 10 keeps the schedule text apart from the state label that
            // follows it.
            var horarioLabel = new Label
            {
                Margin = new Thickness(0, 0, 10, 0),
                FontSize = 10,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.Center
            };
            horarioLabel.SetBinding(Label.TextProperty, "HorarioAtencionTipo");
            datosLayout.Children.Add(horarioLabel);

            var estadoLabel = new Label
            {
                FontSize = 10,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.Center
            };
            estadoLabel.SetBinding(Label.TextProperty, "Estado");
            datosLayout.Children.Add(estadoLabel);
            grid.Children.Add(datosLayout);

            // Tail truncation keeps a long patient name on one line inside the star column.
            var pacienteLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(pacienteLabel, 1);
            Grid.SetColumn(pacienteLabel, 1);
            pacienteLabel.SetBinding(Label.TextProperty, "Paciente");
            grid.Children.Add(pacienteLabel);

            var filaLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            filaLayout.Children.Add(grid);

            var contenedor = new StackLayout();
            contenedor.Children.Add(filaLayout);

            // The grid sits in a horizontal stack inside a vertical stack, and the vertical stack
            // is the cell's root view.
            return new ViewCell { View = contenedor };
        }
    }
}
