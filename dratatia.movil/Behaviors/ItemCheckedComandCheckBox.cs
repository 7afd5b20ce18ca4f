/*
 * Attaches an ICommand to a CheckBox through an attached property. Once the property is set, each
 * CheckedChanged on an enabled CheckBox passes the new checked state, a bool, to the command's
 * CanExecute and then to Execute.
 */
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

        private static void PropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CheckBox checkBox = bindable as CheckBox;
            if (checkBox != null)
            {
                // Unsubscribing first means repeated assignments leave one handler, so the command
                // runs once per change.
                checkBox.CheckedChanged -= CheckBoxCheckedChanged;
                checkBox.CheckedChanged += CheckBoxCheckedChanged;
            }
        }
        static void CheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            // A disabled CheckBox still raises the event, but its command is skipped.
            if (checkBox != null && checkBox.IsEnabled)
            {
                ICommand command = GetCheckedChangedCommand(checkBox);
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
