// Stand-in for the Xamanimation library (not served here): storyboards and animations that are
// started from XAML triggers. There are no frames to draw here, so each animation completes at
// once: its target takes the animation's final values.
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamanimation
{
    public abstract class AnimationBase : BindableObject
    {
        public static readonly BindableProperty TargetProperty =
            BindableProperty.Create(nameof(Target), typeof(VisualElement), typeof(AnimationBase));

        /// <summary>
        /// Duration is never parsed or read in this stub, so a storyboard finishes within the same
        /// call that starts it; in Xamanimation this value sets how many milliseconds each change
        /// takes.
        /// </summary>
        public static readonly BindableProperty DurationProperty =
            BindableProperty.Create(nameof(Duration), typeof(string), typeof(AnimationBase), "1000");

        public VisualElement Target
        {
            get => (VisualElement)GetValue(TargetProperty);
            set => SetValue(TargetProperty, value);
        }

        /// <summary>Milliseconds, as text.</summary>
        public string Duration
        {
            get => (string)GetValue(DurationProperty);
            set => SetValue(DurationProperty, value);
        }

        public Task Begin() => BeginAnimation();

        protected abstract Task BeginAnimation();
    }

    [ContentProperty(nameof(Animations))]
    public class StoryBoard : AnimationBase
    {
        public List<AnimationBase> Animations { get; } = new List<AnimationBase>();

        protected override async Task BeginAnimation()
        {
            foreach (var animacion in Animations)
                await animacion.Begin();
        }
    }

    public class FadeInAnimation : AnimationBase
    {
        protected override Task BeginAnimation()
        {
            if (Target != null)
                Target.Opacity = 1;
            return Task.CompletedTask;
        }
    }

    public class FadeToAnimation : AnimationBase
    {
        public static readonly BindableProperty OpacityProperty =
            BindableProperty.Create(nameof(Opacity), typeof(double), typeof(FadeToAnimation), 0.0);

        public double Opacity
        {
            get => (double)GetValue(OpacityProperty);
            set => SetValue(OpacityProperty, value);
        }

        protected override Task BeginAnimation()
        {
            if (Target != null)
                Target.Opacity = Opacity;
            return Task.CompletedTask;
        }
    }

    public class RotateToAnimation : AnimationBase
    {
        public static readonly BindableProperty RotationProperty =
            BindableProperty.Create(nameof(Rotation), typeof(double), typeof(RotateToAnimation), 0.0);

        public double Rotation
        {
            get => (double)GetValue(RotationProperty);
            set => SetValue(RotationProperty, value);
        }

        protected override Task BeginAnimation()
        {
            if (Target != null)
                Target.Rotation = Rotation;
            return Task.CompletedTask;
        }
    }

    public class ScaleToAnimation : AnimationBase
    {
        public static readonly BindableProperty ScaleProperty =
            BindableProperty.Create(nameof(Scale), typeof(double), typeof(ScaleToAnimation), 1.0);

        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        protected override Task BeginAnimation()
        {
            if (Target != null)
                Target.Scale = Scale;
            return Task.CompletedTask;
        }
    }

    /// <summary>Turns the target in like a turnstile; it ends facing front and fully visible.</summary>
    public class TurnstileInAnimation : AnimationBase
    {
        protected override Task BeginAnimation()
        {
            if (Target != null)
            {
                Target.RotationY = 0;
                Target.Opacity = 1;
            }
            return Task.CompletedTask;
        }
    }

    /// <summary>Trigger action that starts an animation (a storyboard or a single one).</summary>
    public class BeginAnimation : TriggerAction<VisualElement>
    {
        public AnimationBase Animation { get; set; }

        protected override async void Invoke(VisualElement sender)
        {
            if (Animation != null)
                await Animation.Begin();
        }
    }
}
