/*
 * Lets XAML bind an ICommand to an Entry through an attached property. Setting the property hooks
 * the Entry's TextChanged event. Each later change then runs the command with the new text, but
 * only while the Entry is enabled and the text is longer than three characters.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    public class EntryTextChangedBehavior
    {
        public static readonly BindableProperty TextChangedCommandProperty = BindableProperty.CreateAttached(
            "TextChangedCommand",
            typeof(ICommand),
            typeof(EntryTextChangedBehavior),
            (ICommand)null,
            propertyChanged: PropertyChanged);

        private static void PropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            Entry entry = bindable as Entry;
            if (entry != null)
            {
                // Removing the handler before adding it keeps a single subscription even when the
                // property is set several times. The handler stays attached if the command is
                // later set to null, and the null check below then skips it.
                entry.TextChanged -= EntryTextChanged;
                entry.TextChanged += EntryTextChanged;
            }
        }
        static void EntryTextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entry = sender as Entry;
            if (entry != null && entry.IsEnabled)
            {
                // Texts of zero to three characters, including cleared text, never reach the
                // command.
                if (e.NewTextValue != null && e.NewTextValue.Length > 3)
                {
                    ICommand command = GetTextChangedCommand(entry);
                    if (command != null && command.CanExecute(e.NewTextValue))
                    {
                        command.Execute(e.NewTextValue);
                    }
                }
            }
        }

        public static ICommand GetTextChangedCommand(BindableObject bindableObject)
        {
            return (ICommand)bindableObject.GetValue(TextChangedCommandProperty);
        }
        public static void SetTextChangedCommand(BindableObject bindableObject, object value)
        {
            bindableObject.SetValue(TextChangedCommandProperty, value);
        }
    }
}
