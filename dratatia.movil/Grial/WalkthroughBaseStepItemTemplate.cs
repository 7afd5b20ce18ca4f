using System;
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Base de un paso del recorrido de bienvenida: textos, icono y los eventos de su ciclo
    /// </summary>
    public class WalkthroughBaseStepItemTemplate : ContentView
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(string), typeof(WalkthroughBaseStepItemTemplate), null);

        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(WalkthroughBaseStepItemTemplate), null);

        public static readonly BindableProperty IconTextProperty = BindableProperty.Create(nameof(IconText), typeof(string), typeof(WalkthroughBaseStepItemTemplate), null);

        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(WalkthroughBaseStepItemTemplate), Color.Default);

        public static readonly BindableProperty ButtonTextProperty = BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(WalkthroughBaseStepItemTemplate), null);

        public string Header { get => (string)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

        public string IconText { get => (string)GetValue(IconTextProperty); set => SetValue(IconTextProperty, value); }

        public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }

        public string ButtonText { get => (string)GetValue(ButtonTextProperty); set => SetValue(ButtonTextProperty, value); }

        /// <summary>
        /// Se produce cuando el recorrido prepara el paso
        /// </summary>
        public event EventHandler ItemInitialized;

        /// <summary>
        /// Se produce cuando el paso pasa a mostrarse
        /// </summary>
        public event EventHandler ItemAppearing;

        /// <summary>
        /// Se produce cuando el paso deja de mostrarse
        /// </summary>
        public event EventHandler ItemDisappearing;

        /// <summary>
        /// Método que avisa que el paso se preparó
        /// </summary>
        internal void OnItemInitialized() => ItemInitialized?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Método que avisa que el paso se muestra
        /// </summary>
        internal void OnItemAppearing() => ItemAppearing?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Método que avisa que el paso deja de mostrarse
        /// </summary>
        internal void OnItemDisappearing() => ItemDisappearing?.Invoke(this, EventArgs.Empty);
    }
}
