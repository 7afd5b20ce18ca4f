// Stands in for the UXDivers Grial UI kit (not served here): VideoPlayer, with only the members that
// dratatia.movil's styles set. Nothing plays on the text screen.
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>A video view; the app only styles it (skin, error skin, spinner colour, playback flags).</summary>
    public class VideoPlayer : View
    {
        /// <summary>
        /// In this stub these values are only stored: no property-changed callback or layout code
        /// reads them, so a skin, error template, spinner colour or playback flag changes nothing
        /// on screen, whereas the Grial player applies them to the video it plays.
        /// </summary>
        public static readonly BindableProperty SkinTemplateProperty = BindableProperty.Create(
            nameof(SkinTemplate), typeof(ControlTemplate), typeof(VideoPlayer), null);

        public static readonly BindableProperty ErrorTemplateProperty = BindableProperty.Create(
            nameof(ErrorTemplate), typeof(ControlTemplate), typeof(VideoPlayer), null);

        public static readonly BindableProperty LoadingSpinnerColorProperty = BindableProperty.Create(
            nameof(LoadingSpinnerColor), typeof(Color), typeof(VideoPlayer), Color.Default);

        public static readonly BindableProperty AutoPlayProperty = BindableProperty.Create(
            nameof(AutoPlay), typeof(bool), typeof(VideoPlayer), false);

        public static readonly BindableProperty IsMutedProperty = BindableProperty.Create(
            nameof(IsMuted), typeof(bool), typeof(VideoPlayer), false);

        public static readonly BindableProperty RepeatProperty = BindableProperty.Create(
            nameof(Repeat), typeof(bool), typeof(VideoPlayer), false);

        public static readonly BindableProperty AspectProperty = BindableProperty.Create(
            nameof(Aspect), typeof(Aspect), typeof(VideoPlayer), Aspect.AspectFit);

        public ControlTemplate SkinTemplate
        {
            get => (ControlTemplate)GetValue(SkinTemplateProperty);
            set => SetValue(SkinTemplateProperty, value);
        }

        public ControlTemplate ErrorTemplate
        {
            get => (ControlTemplate)GetValue(ErrorTemplateProperty);
            set => SetValue(ErrorTemplateProperty, value);
        }

        public Color LoadingSpinnerColor
        {
            get => (Color)GetValue(LoadingSpinnerColorProperty);
            set => SetValue(LoadingSpinnerColorProperty, value);
        }

        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }

        public bool IsMuted
        {
            get => (bool)GetValue(IsMutedProperty);
            set => SetValue(IsMutedProperty, value);
        }

        public bool Repeat
        {
            get => (bool)GetValue(RepeatProperty);
            set => SetValue(RepeatProperty, value);
        }

        public Aspect Aspect
        {
            get => (Aspect)GetValue(AspectProperty);
            set => SetValue(AspectProperty, value);
        }
    }
}
