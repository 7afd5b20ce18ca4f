using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Plugin.Calendar.Models;

namespace dratatia.movil.Views.Horario
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorarioNoAtencionPage : ContentPage
    {
        public HorarioNoAtencionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The factory runs per item, so each row gets its own Grid while the template is shared.
        /// </summary>
        private static readonly DataTemplate HorarioAtencionTemplate =
            new DataTemplate(() => CrearRangoHorario("HorarioAtencion.Inicio", "HorarioAtencion.Fin"));

        private static readonly DataTemplate HorarioDescansoTemplate =
            new DataTemplate(() => CrearRangoHorario("HorarioDescanso.Inicio", "HorarioDescanso.Fin"));

        private static Grid CrearRangoHorario(string inicioPath, string finPath)
        {
            var grid = new Grid
            {
                ColumnSpacing = 10,
                RowSpacing = 0
            };
            // Equal star weights split the width left after spacing evenly: a 310-wide row gives
            // each column 150.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var inicio = new Label
            {
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // Paths resolve against the row's BindingContext, so each item needs the named member
            // with Inicio and Fin.
            inicio.SetBinding(Label.TextProperty, inicioPath);
            Grid.SetColumn(inicio, 0);
            grid.Children.Add(inicio);

            var fin = new Label
            {
                FontSize = 14
            };
            fin.SetBinding(Label.TextProperty, finPath);
            Grid.SetColumn(fin, 1);
            grid.Children.Add(fin);

            return grid;
        }
    }
}
