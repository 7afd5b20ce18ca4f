/*
 * Caps an Entry's text length: after each text change that leaves the text longer than MaxLength,
 * it drops one character from the end.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    public class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = ((Entry)sender);
            if (entry.Text != null && entry.Text.Length > MaxLength)
            {
                string entryText = entry.Text;
                // Only the last character is removed, but assigning Text raises TextChanged again,
                // so overlong pasted text shrinks one step at a time: with MaxLength 5, "abcdefg"
                // becomes "abcdef", then "abcde".
                entryText = entryText.Remove(entryText.Length - 1);
                entry.Text = entryText;
            }
        }
    }
}
