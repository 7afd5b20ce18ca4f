// Stand-in for Xamarin.Forms.Markup (C# Markup; not part of Xamarin.Forms 5.0.0.2662): the Bind
// extension that sets a binding on a view and returns the view, so it can be used inside object
// initialisers.
using Xamarin.Forms;

namespace Xamarin.Forms.Markup
{
    public static class BindableObjectMarkupExtensions
    {
        public static TBindable Bind<TBindable>(this TBindable bindable, BindableProperty targetProperty, string path = ".", object source = null)
            where TBindable : BindableObject
        {
            bindable.SetBinding(targetProperty, new Binding(path, source: source));
            return bindable;
        }
    }
}
