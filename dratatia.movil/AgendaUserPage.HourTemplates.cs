/*
 * Builds the item templates for the morning and afternoon hour lists in code. Each of the four
 * template properties returns a DataTemplate whose factory calls CreateHourFrame, which wraps a
 * label bound to HoraFormato in a rounded frame colored by selection. Each frame's SizeChanged
 * handler then sets the height request of LstHorarioM or LstHorarioV to the frame's height plus
 * its vertical margins.
 */
using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class AgendaUserPage : ContentPage
    {
        /// <summary>
        /// Expression-bodied, so every read creates a new template; the false argument gives the
        /// unselected look.
        /// </summary>
        internal DataTemplate HoraMatTemplate =>
            new DataTemplate(() => CreateHourFrame("FrameHoraMat", FrameHoraMat_SizeChanged, false));

        internal DataTemplate HoraMatSelectedTemplate =>
            new DataTemplate(() => CreateHourFrame("FrameHoraMat", FrameHoraMat_SizeChanged, true));

        internal DataTemplate HoraVesTemplate =>
            new DataTemplate(() => CreateHourFrame("FrameHoraVes", FrameHoraVes_SizeChanged, false));

        internal DataTemplate HoraVesSelectedTemplate =>
            new DataTemplate(() => CreateHourFrame("FrameHoraVes", FrameHoraVes_SizeChanged, true));

        private Frame CreateHourFrame(string frameName, EventHandler sizeChanged, bool selected)
        {
            var label = new Label
            {
                StyleId = "HoraFormato",
                TextColor = selected ? Color.White : Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            label.SetBinding(Label.TextProperty, "HoraFormato");

            var frame = new Frame
            {
                StyleId = frameName,
                Margin = new Thickness(2),
                Padding = new Thickness(15, 5, 15, 5),
                BorderColor = Color.Transparent,
                CornerRadius = 5,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Center,
                Content = label
            };

            // Each frame gets its own name scope, so both names are registered once per item
            // rather than repeatedly in one scope.
            var scope = new NameScope();
            NameScope.SetNameScope(frame, scope);
            ((INameScope)scope).RegisterName(frameName, frame);
            ((INameScope)scope).RegisterName("HoraFormato", label);

            // Selected hours follow the SecundaryLightColor resource and track changes to it,
            // while others use a fixed light gray.
            if (selected)
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecundaryLightColor");
            else
                frame.BackgroundColor = Color.FromRgb(218, 218, 218);

            frame.SizeChanged += sizeChanged;
            return frame;
        }

        /// <summary>
        /// Ajusta el alto de la lista de horas de la mañana al alto de la hora más sus márgenes
        /// </summary>
        private void FrameHoraMat_SizeChanged(object sender, EventArgs e)
        {
            var frame = (Frame)sender;
            // A frame 30 high with the margin of 2 set in CreateHourFrame gives 30 + 2 + 2 = 34.
            LstHorarioM.HeightRequest = frame.Height + frame.Margin.Top + frame.Margin.Bottom;
        }

        /// <summary>
        /// Ajusta el alto de la lista de horas de la tarde al alto de la hora más sus márgenes
        /// </summary>
        private void FrameHoraVes_SizeChanged(object sender, EventArgs e)
        {
            var frame = (Frame)sender;
            LstHorarioV.HeightRequest = frame.Height + frame.Margin.Top + frame.Margin.Bottom;
        }
    }
}
