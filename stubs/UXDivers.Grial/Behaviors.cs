// Stands in for the UXDivers Grial UI kit (not served here): the behaviours ScrollViewScrollBehavior and
// AnimatedTranslationY, with only the members that dratatia.movil uses.
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>Publishes how far its ScrollView has scrolled, as RelativeScrollY from 0 (top) to 1 (end).</summary>
    public class ScrollViewScrollBehavior : Behavior<ScrollView>
    {
        static readonly BindablePropertyKey RelativeScrollYPropertyKey = BindableProperty.CreateReadOnly(
            nameof(RelativeScrollY), typeof(double), typeof(ScrollViewScrollBehavior), 0d);
        public static readonly BindableProperty RelativeScrollYProperty = RelativeScrollYPropertyKey.BindableProperty;

        public double RelativeScrollY => (double)GetValue(RelativeScrollYProperty);

        protected override void OnAttachedTo(ScrollView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.Scrolled += OnScrolled;
        }

        protected override void OnDetachingFrom(ScrollView bindable)
        {
            bindable.Scrolled -= OnScrolled;
            base.OnDetachingFrom(bindable);
        }

        void OnScrolled(object sender, ScrolledEventArgs e)
        {
            var scrollView = (ScrollView)sender;
            double range = scrollView.ContentSize.Height - scrollView.Height;
            SetValue(RelativeScrollYPropertyKey, range > 0 ? e.ScrollY / range : 0d);
        }
    }

    /// <summary>
    /// Moves its view vertically from Start to End as Progress goes from ProgressStart to ProgressEnd
    /// (a parallax driven by a scroll).
    /// </summary>
    public class AnimatedTranslationY : Behavior<View>
    {
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create(
            nameof(Progress), typeof(double), typeof(AnimatedTranslationY), 0d,
            propertyChanged: (b, o, n) => ((AnimatedTranslationY)b).Update());

        public static readonly BindableProperty ProgressStartProperty = BindableProperty.Create(
            nameof(ProgressStart), typeof(double), typeof(AnimatedTranslationY), 0d,
            propertyChanged: (b, o, n) => ((AnimatedTranslationY)b).Update());

        public static readonly BindableProperty ProgressEndProperty = BindableProperty.Create(
            nameof(ProgressEnd), typeof(double), typeof(AnimatedTranslationY), 1d,
            propertyChanged: (b, o, n) => ((AnimatedTranslationY)b).Update());

        public static readonly BindableProperty StartProperty = BindableProperty.Create(
            nameof(Start), typeof(double), typeof(AnimatedTranslationY), 0d,
            propertyChanged: (b, o, n) => ((AnimatedTranslationY)b).Update());

        public static readonly BindableProperty EndProperty = BindableProperty.Create(
            nameof(End), typeof(double), typeof(AnimatedTranslationY), 0d,
            propertyChanged: (b, o, n) => ((AnimatedTranslationY)b).Update());

        View _view;

        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        public double ProgressStart
        {
            get => (double)GetValue(ProgressStartProperty);
            set => SetValue(ProgressStartProperty, value);
        }

        public double ProgressEnd
        {
            get => (double)GetValue(ProgressEndProperty);
            set => SetValue(ProgressEndProperty, value);
        }

        public double Start
        {
            get => (double)GetValue(StartProperty);
            set => SetValue(StartProperty, value);
        }

        public double End
        {
            get => (double)GetValue(EndProperty);
            set => SetValue(EndProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            _view = bindable;
            Update();
        }

        protected override void OnDetachingFrom(View bindable)
        {
            _view = null;
            base.OnDetachingFrom(bindable);
        }

        void Update()
        {
            if (_view == null)
                return;
            double span = ProgressEnd - ProgressStart;
            double t = span == 0 ? 0 : (Progress - ProgressStart) / span;
            t = t < 0 ? 0 : t > 1 ? 1 : t;
            _view.TranslationY = Start + (End - Start) * t;
        }
    }
}
