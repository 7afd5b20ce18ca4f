// Stand-in for Plugin.InputKit's radio buttons (not served here): RadioButtonGroupView is a
// StackLayout of RadioButtons; a RadioButton is a tappable row showing "( ) Text" or "(•) Text".
// Tapping it checks it, unchecks the other RadioButtons of its group and raises Clicked.
using System;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    /// <summary>
    /// Imitates radio buttons as text rows: a RadioButton's label shows "( )" or "(•)" before Text
    /// and is redrawn when Text or IsChecked changes; tapping an enabled one checks it, unchecks
    /// its sibling RadioButtons when its parent is a RadioButtonGroupView, then raises Clicked.
    /// </summary>
    public class RadioButtonGroupView : StackLayout
    {
    }

    public class RadioButton : StackLayout
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(RadioButton), string.Empty,
                propertyChanged: (b, o, n) => ((RadioButton)b).MostrarEstado());

        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((RadioButton)b).MostrarEstado());

        public static readonly BindableProperty TextFontSizeProperty =
            BindableProperty.Create(nameof(TextFontSize), typeof(double), typeof(RadioButton), -1.0,
                propertyChanged: (b, o, n) => ((RadioButton)b).etiqueta.FontSize = (double)n);

        readonly Label etiqueta = new Label();

        public RadioButton()
        {
            Orientation = StackOrientation.Horizontal;
            Children.Add(etiqueta);
            var toque = new TapGestureRecognizer();
            toque.Tapped += (s, e) => OnTapped();
            GestureRecognizers.Add(toque);
            MostrarEstado();
        }

        public event EventHandler Clicked;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public double TextFontSize
        {
            get => (double)GetValue(TextFontSizeProperty);
            set => SetValue(TextFontSizeProperty, value);
        }

        void MostrarEstado()
        {
            etiqueta.Text = (IsChecked ? "(•) " : "( ) ") + Text;
        }

        void OnTapped()
        {
            if (!IsEnabled)
                return;
            IsChecked = true;
            if (Parent is RadioButtonGroupView grupo)
            {
                foreach (var otro in grupo.Children.OfType<RadioButton>().Where(r => r != this))
                    otro.IsChecked = false;
            }
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
