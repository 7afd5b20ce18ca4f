using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    public class ItemCheckedComandCheckBox
    {
        public static readonly BindableProperty CheckedChangedCommandProperty = BindableProperty.CreateAttached(
                    "CheckedChangedCommand",
                    typeof(ICommand),
                    typeof(ItemCheckedComandCheckBox),
                    (ICommand)null,
                    BindingMode.TwoWay,
                    propertyChanged: PropertyChanged);

        /// <summary>
        /// Removing before adding stops duplicate subscriptions when the bound command changes.
        /// </summary>
        private static void PropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CheckBox entry = bindable as CheckBox;
            if (entry != null)
            {
                entry.CheckedChanged -= ChechBoxCheckedChanged;
                entry.CheckedChanged += ChechBoxCheckedChanged;
            }
        }
        static void ChechBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var entry = sender as CheckBox;
            // Disabled checkboxes never run the command, even if their state is changed in code.
            if (entry != null && entry.IsEnabled)
            {
                ICommand command = GetCheckedChangedCommand(entry);
                // The new checked state is passed as the parameter to both CanExecute and Execute.
                if (command != null && command.CanExecute(e.Value))
                {
                    command.Execute(e.Value);
                }
            }
        }

        public static ICommand GetCheckedChangedCommand(BindableObject bindableObject)
        {
            return (ICommand)bindableObject.GetValue(CheckedChangedCommandProperty);
        }
        public static void SetCheckedChangedCommand(BindableObject bindableObject, object value)
        {
            bindableObject.SetValue(CheckedChangedCommandProperty, value);
        }
    }
}
