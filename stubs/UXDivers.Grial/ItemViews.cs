// Stands in for the UXDivers Grial UI kit (not served here): what its item controls (GridView,
// Repeater) share — one tappable view per item, made from the item's template, and the
// rebuilding when the items' collection changes.
using System;
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    internal static class ItemViews
    {
        /// <summary>Moves the collection-changed handler from the old items to the new ones.</summary>
        internal static void Follow(IEnumerable oldItems, IEnumerable newItems, NotifyCollectionChangedEventHandler changed)
        {
            if (oldItems is INotifyCollectionChanged oldObservable)
                oldObservable.CollectionChanged -= changed;
            if (newItems is INotifyCollectionChanged newObservable)
                newObservable.CollectionChanged += changed;
        }

        /// <summary>
        /// The item's view from the template (a selector picks it per item), bound to the item, in
        /// a tile that runs <paramref name="tapped"/> on a tap; null when there is no template.
        /// </summary>
        internal static ContentView Tile(DataTemplate template, object item, BindableObject owner, Action tapped)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, owner);
            if (template == null)
                return null;

            var view = (View)template.CreateContent();
            view.BindingContext = item;
            var tile = new ContentView { Content = view };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => tapped();
            tile.GestureRecognizers.Add(tap);
            return tile;
        }
    }
}
