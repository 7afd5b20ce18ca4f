// Stands in for the Android dialogs of Xamarin.Forms (AlertDialog for DisplayAlert, the action
// sheet and the prompt): Page.DisplayAlert/DisplayActionSheet/DisplayPromptAsync send their
// signals through MessagingCenter; the text screen shows each on top of the page until answered.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// Turns a page's alert, action sheet or prompt into button texts plus an optional input; Press
    /// and Dismiss answer the page through SetResult: true only for an alert's accept text, the
    /// pressed text for an action sheet (its cancel text on Dismiss), and for a prompt Input on its
    /// first button, else null.
    /// </summary>
    abstract class Dialog
    {
        public string Kind { get; protected set; }
        public string Title { get; protected set; }
        public string Message { get; protected set; }
        public List<string> Buttons { get; } = new List<string>();
        public bool HasInput { get; protected set; }
        public string Placeholder { get; protected set; }
        public string Input { get; set; }

        /// <summary>Presses a button (its text); for a prompt the accept button takes Input.</summary>
        public abstract void Press(string button);

        /// <summary>The hardware back key: the dialog goes as if cancelled.</summary>
        public abstract void Dismiss();
    }

    sealed class AlertDialog : Dialog
    {
        readonly AlertArguments arguments;

        public AlertDialog(AlertArguments arguments)
        {
            this.arguments = arguments;
            Kind = arguments.Accept == null ? "alerta" : "confirmación";
            Title = arguments.Title;
            Message = arguments.Message;
            if (arguments.Accept != null)
                Buttons.Add(arguments.Accept);
            if (arguments.Cancel != null)
                Buttons.Add(arguments.Cancel);
        }

        public override void Press(string button) => arguments.SetResult(arguments.Accept != null && button == arguments.Accept);

        public override void Dismiss() => arguments.SetResult(false);
    }

    sealed class ActionSheetDialog : Dialog
    {
        readonly ActionSheetArguments arguments;

        public ActionSheetDialog(ActionSheetArguments arguments)
        {
            this.arguments = arguments;
            Kind = "opciones";
            Title = arguments.Title;
            if (arguments.Destruction != null)
                Buttons.Add(arguments.Destruction);
            Buttons.AddRange(arguments.Buttons?.Where(b => b != null) ?? Enumerable.Empty<string>());
            if (arguments.Cancel != null)
                Buttons.Add(arguments.Cancel);
        }

        public override void Press(string button) => arguments.SetResult(button);

        public override void Dismiss() => arguments.SetResult(arguments.Cancel);
    }

    sealed class PromptDialog : Dialog
    {
        readonly PromptArguments arguments;

        public PromptDialog(PromptArguments arguments)
        {
            this.arguments = arguments;
            Kind = "pregunta";
            Title = arguments.Title;
            Message = arguments.Message;
            HasInput = true;
            Placeholder = arguments.Placeholder;
            Input = arguments.InitialValue ?? string.Empty;
            Buttons.Add(arguments.Accept ?? "OK");
            Buttons.Add(arguments.Cancel ?? "Cancel");
        }

        public int MaxLength => arguments.MaxLength;

        public override void Press(string button) => arguments.SetResult(button == Buttons[0] ? Input : null);

        public override void Dismiss() => arguments.SetResult(null);
    }
}
