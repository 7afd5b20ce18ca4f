// Stands in for the Android renderers of Xamarin.Forms: walks the pages that the phone would show
// (main page, modal and popup pages, dialogs), marks their elements as on the platform, sends
// Appearing/Disappearing, creates the item views of CollectionView/CarouselView from their
// templates, lays the pages out on a 411 x 731 screen and writes each visible element as a line
// of text, numbered, for the text screen (Phone.Screen).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>One line of the text screen: what a test can find, read and act on.</summary>
    public sealed class ScreenElement
    {
        /// <summary>The number to type in a command; 0 when the line cannot be touched (under a dialog or a page on top).</summary>
        public int Number { get; internal set; }

        /// <summary>What it is, as the screen writes it between brackets ("botón", "entrada", "fila", ...); empty for plain text.</summary>
        public string Kind { get; internal set; }

        /// <summary>Its text as the screen shows it.</summary>
        public string Text { get; internal set; }

        /// <summary>The Xamarin.Forms object behind it (a View, Cell, Page for a tab, ToolbarItem), or null for a dialog's line.</summary>
        public object Target { get; internal set; }

        internal int Depth;
        internal string Line;
        internal List<string> Names = new List<string>();
        internal Row Row;
        internal Dialog Dialog;
        internal string Button;
        internal object Owner;

        public override string ToString() => Line;
    }

    sealed class Row
    {
        public object Owner;
        public object Item;
        public Cell Cell;
        public int Group = -1;
        public int Index;
    }

    sealed class Snapshot
    {
        public string Text;
        public List<ScreenElement> Elements = new List<ScreenElement>();
        public Dictionary<object, Row> Rows = new Dictionary<object, Row>(ReferenceComparer.Instance);
        public Dialog Dialog;
        public bool Changed;
    }

    sealed class ReferenceComparer : IEqualityComparer<object>
    {
        public static readonly ReferenceComparer Instance = new ReferenceComparer();

        public new bool Equals(object x, object y) => ReferenceEquals(x, y);

        public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
    }

    /// <summary>Collects the text of a list row or of a tappable group.</summary>
    sealed class TextCollector
    {
        readonly List<string> parts = new List<string>();

        public void Add(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
                parts.Add(text.Trim());
        }

        public override string ToString() => string.Join(" · ", parts);
    }

    sealed class ScreenView
    {
        readonly Screen screen;
        readonly List<Page> appeared = new List<Page>();
        readonly ConditionalWeakTable<object, View> templatedViews = new ConditionalWeakTable<object, View>();
        readonly ConditionalWeakTable<Cell, object> appearedCells = new ConditionalWeakTable<Cell, object>();
        Snapshot snapshot;
        StringBuilder text;
        string lastText;
        bool numbered;

        public ScreenView(Screen screen)
        {
            this.screen = screen;
        }

        public Snapshot Build(IReadOnlyList<Dialog> dialogs)
        {
            snapshot = new Snapshot();
            text = new StringBuilder();
            var app = screen.Application;
            var main = app?.MainPage;
            if (main == null)
            {
                Line(0, "(la app no muestra ninguna página)");
                snapshot.Text = Write(snapshot, text.ToString());
                return snapshot;
            }
            var modals = main.Navigation.ModalStack.ToList();
            var layers = new List<Page> { main };
            layers.AddRange(modals);
            var dialog = dialogs.LastOrDefault();
            snapshot.Dialog = dialog;

            // A layer is seen when only popups lie on top of it.
            var seen = new bool[layers.Count];
            for (var i = layers.Count - 1; i >= 0; i--)
            {
                seen[i] = true;
                if (!IsPopup(layers[i]))
                    break;
            }
            SyncAppearing(layers.Where((l, i) => seen[i]));

            for (var i = 0; i < layers.Count; i++)
            {
                numbered = dialog == null && i == layers.Count - 1;
                if (i > 0)
                    Line(0, (IsPopup(layers[i]) ? "══ ventana encima: " : "══ página encima: ") + Title(Chain(layers[i])) + " ══");
                if (seen[i])
                    RenderChain(layers[i]);
                else
                    Line(0, "=== " + Title(Chain(layers[i])) + " === (tapada)");
                LayOut(layers[i]);
            }
            if (dialog != null)
            {
                numbered = true;
                RenderDialog(dialog);
            }
            snapshot.Text = Write(snapshot, text.ToString());
            // A change is what the user would see change (or a page, layout or item view made
            // anew), not a new object behind the same text, such as a recycled list cell.
            snapshot.Changed |= snapshot.Text != lastText;
            lastText = snapshot.Text;
            return snapshot;
        }

        #region Pages

        static bool IsPopup(Page page)
        {
            for (var type = page.GetType(); type != null; type = type.BaseType)
                if (type.FullName == "Rg.Plugins.Popup.Pages.PopupPage")
                    return true;
            return false;
        }

        static List<Page> Chain(Page root)
        {
            var chain = new List<Page>();
            for (var page = root; page != null;)
            {
                chain.Add(page);
                switch (page)
                {
                    case NavigationPage navigation: page = navigation.CurrentPage; break;
                    case FlyoutPage flyout: page = flyout.Detail; break;
                    case TabbedPage tabbed: page = tabbed.CurrentPage; break;
                    case CarouselPage carousel: page = carousel.CurrentPage; break;
                    default: page = null; break;
                }
            }
            return chain;
        }

        static string Title(List<Page> chain)
        {
            var title = chain.AsEnumerable().Reverse().Select(p => p.Title).FirstOrDefault(t => !string.IsNullOrWhiteSpace(t));
            return title ?? chain.Last().GetType().Name;
        }

        void SyncAppearing(IEnumerable<Page> layers)
        {
            var visible = new List<Page>();
            foreach (var layer in layers)
                foreach (var page in Chain(layer))
                {
                    visible.Add(page);
                    if (page is FlyoutPage flyout && flyout.Flyout != null)
                        visible.AddRange(Chain(flyout.Flyout));
                }
            foreach (var page in appeared.AsEnumerable().Reverse().ToList())
                if (!visible.Contains(page))
                {
                    appeared.Remove(page);
                    snapshot.Changed = true;
                    page.SendDisappearing();
                }
            foreach (var page in visible)
                if (!appeared.Contains(page))
                {
                    appeared.Add(page);
                    Enable(page);
                    snapshot.Changed = true;
                    page.SendAppearing();
                }
        }

        void LayOut(Page page)
        {
            var bounds = new Rectangle(0, 0, Screen.Width, Screen.Height);
            if (page.Bounds == bounds)
                return;
            snapshot.Changed = true;
            try
            {
                page.Layout(bounds);
            }
            catch (Exception e)
            {
                screen.ReportError(e);
            }
        }

        void RenderChain(Page root)
        {
            var chain = Chain(root);
            foreach (var page in chain)
                Enable(page);
            var navigation = chain.OfType<NavigationPage>().LastOrDefault();
            Line(0, "=== " + Title(chain) + " ===" + (navigation != null && navigation.StackDepth > 1 ? "  (← atrás)" : string.Empty));
            foreach (var flyout in chain.OfType<FlyoutPage>())
                if (flyout.Flyout != null)
                {
                    Line(0, "Menú:");
                    VisitPage(Chain(flyout.Flyout).Last(), 1);
                }
            foreach (var tabbed in chain.OfType<TabbedPage>())
            {
                Line(0, "Pestañas:");
                foreach (var child in tabbed.Children)
                    Add("pestaña", (child.Title ?? child.GetType().Name) + (child == tabbed.CurrentPage ? " (actual)" : string.Empty), child, 1, child.Title).Owner = tabbed;
            }
            var toolbar = chain.SelectMany(p => p.ToolbarItems).ToList();
            if (toolbar.Count > 0)
            {
                Line(0, "Barra:");
                foreach (var item in toolbar)
                {
                    var name = !string.IsNullOrEmpty(item.Text) ? item.Text : ImageName(item.IconImageSource);
                    Add("barra", name + (item.IsEnabled ? string.Empty : " (desactivado)"), item, 1, name);
                }
            }
            if (chain.Any(p => p.IsBusy))
                Line(0, "[cargando...]");
            VisitPage(chain.Last(), 0);
        }

        void VisitPage(Page page, int depth)
        {
            Enable(page);
            if (page is ContentPage content && content.ControlTemplate == null)
                Visit(content.Content, depth, null);
            else if (page is TemplatedPage)
                foreach (var child in ((IPageController)page).InternalChildren.OfType<View>())
                    Visit(child, depth, null);
        }

        #endregion

        #region Views

        /// <summary>
        /// Sets IsPlatformEnabled without making any native view. On Android the platform sets this
        /// flag when it creates a renderer for the element. Here every element that is visited
        /// counts as rendered, even though nothing draws it.
        /// </summary>
        void Enable(VisualElement element)
        {
            if (element.IsPlatformEnabled)
                return;
            element.IsPlatformEnabled = true;
        }

        void Visit(Element element, int depth, TextCollector row)
        {
            if (!(element is View view) || !view.IsVisible)
                return;
            Enable(view);
            var tappable = HasTap(view);
            switch (view)
            {
                case Label label:
                    var labelText = LabelText(label);
                    if (tappable || label.FormattedText?.Spans.Any(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) == true)
                    {
                        Add("tocable", labelText, label, depth, labelText);
                        row?.Add(labelText);
                    }
                    else if (row != null)
                        row.Add(labelText);
                    else if (!string.IsNullOrWhiteSpace(labelText))
                        Add(string.Empty, labelText, label, depth, labelText);
                    return;
                case Button button:
                    var buttonText = !string.IsNullOrEmpty(button.Text) ? button.Text : ImageName(button.ImageSource);
                    Add("botón", buttonText + Disabled(button), button, depth, buttonText);
                    return;
                case ImageButton imageButton:
                    var imageName = ImageName(imageButton.Source);
                    Add("botón-imagen", imageName + Disabled(imageButton), imageButton, depth, imageName);
                    return;
                case Entry entry:
                    AddInput(entry.IsPassword ? "contraseña" : "entrada", entry.Placeholder, entry.Text, entry.IsPassword, entry.IsReadOnly, entry, depth);
                    return;
                case Editor editor:
                    AddInput("texto", editor.Placeholder, editor.Text, false, editor.IsReadOnly, editor, depth);
                    return;
                case SearchBar searchBar:
                    AddInput("búsqueda", searchBar.Placeholder, searchBar.Text, false, searchBar.IsReadOnly, searchBar, depth);
                    return;
                case Switch toggle:
                    var switchCaption = Caption(toggle);
                    Add("interruptor", Join(switchCaption, toggle.IsToggled ? "sí" : "no") + Disabled(toggle), toggle, depth, switchCaption);
                    return;
                case CheckBox checkBox:
                    var checkCaption = Caption(checkBox);
                    Add("casilla", Join(checkCaption, checkBox.IsChecked ? "[x]" : "[ ]") + Disabled(checkBox), checkBox, depth, checkCaption);
                    return;
                case RadioButton radio:
                    var radioText = radio.Content is View radioView ? TextOf(radioView) : radio.Content?.ToString();
                    Add("opción", (radio.IsChecked ? "(•) " : "( ) ") + radioText + Disabled(radio), radio, depth, radioText);
                    return;
                case Picker picker:
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "—";
                    Add("selector", Join(picker.Title, selected) + "  {" + string.Join(" | ", picker.Items) + "}" + Disabled(picker), picker, depth, picker.Title, selected);
                    return;
                case DatePicker datePicker:
                    Add("fecha", datePicker.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + Disabled(datePicker), datePicker, depth, Caption(datePicker));
                    return;
                case TimePicker timePicker:
                    Add("hora", timePicker.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture) + Disabled(timePicker), timePicker, depth, Caption(timePicker));
                    return;
                case Stepper stepper:
                    Add("paso", stepper.Value.ToString(CultureInfo.InvariantCulture), stepper, depth, Caption(stepper));
                    return;
                case Slider slider:
                    Add("deslizador", slider.Value.ToString(CultureInfo.InvariantCulture), slider, depth, Caption(slider));
                    return;
                case WebView web:
                    var address = web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource html ? "(html) " + Shorten(StripTags(html.Html)) : string.Empty;
                    Add("web", address, web, depth, address);
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        Line(depth, "[cargando...]");
                    return;
                case ProgressBar progress:
                    Add("progreso", progress.Progress.ToString("P0", CultureInfo.InvariantCulture), progress, depth);
                    return;
                case Image image:
                    if (tappable)
                        Add("tocable", "imagen " + ImageName(image.Source), image, depth, ImageName(image.Source));
                    return;
                case ListView list:
                    VisitList(list, depth);
                    return;
                case ItemsView items:
                    VisitItems(items, depth);
                    return;
            }
            var children = Children(view);
            if (tappable)
            {
                var group = Add("tocable", string.Empty, view, depth);
                var collector = new TextCollector();
                foreach (var child in children)
                    Visit(child, depth + 1, collector);
                group.Text = collector.ToString();
                group.Names.Add(group.Text);
                group.Line = Format(group);
                row?.Add(group.Text);
            }
            else
                foreach (var child in children)
                    Visit(child, depth, row);
        }

        void VisitRowRoot(View root, int depth, TextCollector row)
        {
            if (root == null || !root.IsVisible)
                return;
            Enable(root);
            if (root is Layout || (!(root is Label) && Children(root).Any()))
                foreach (var child in Children(root))
                    Visit(child, depth, row);
            else
                Visit(root, depth, row);
        }

        void VisitList(ListView list, int depth)
        {
            var controller = (IListViewController)list;
            if (controller.HeaderElement is View header)
                Visit(header, depth, null);
            else if (list.Header is string headerText)
                Add(string.Empty, headerText, list, depth, headerText);
            // Every templated cell is listed, whatever the scroll position. The Android ListView
            // builds native rows only for the positions in view.
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (items.Count == 0)
                Line(depth, "(lista vacía)");
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    if (group.HeaderContent != null)
                        Line(depth, "── " + CellText(group.HeaderContent) + " ──");
                    for (var i = 0; i < group.Count; i++)
                        VisitCell(group[i], list, g, i, depth);
                }
            }
            else
                for (var i = 0; i < items.Count; i++)
                    VisitCell(items[i], list, -1, i, depth);
            if (controller.FooterElement is View footer)
                Visit(footer, depth, null);
            else if (list.Footer is string footerText)
                Add(string.Empty, footerText, list, depth, footerText);
        }

        void VisitCell(Cell cell, ListView list, int group, int index, int depth)
        {
            if (cell == null || (cell is ViewCell hidden && hidden.View != null && !hidden.View.IsVisible))
                return;
            if (!appearedCells.TryGetValue(cell, out _))
            {
                appearedCells.Add(cell, null);
                cell.SendAppearing();
            }
            var row = new Row { Owner = list, Cell = cell, Item = cell.BindingContext, Group = group, Index = index };
            var element = Add("fila", string.Empty, cell, depth);
            element.Row = row;
            snapshot.Rows[cell] = row;
            string rowText;
            switch (cell)
            {
                case SwitchCell switchCell:
                    element.Kind = "interruptor";
                    rowText = Join(switchCell.Text, switchCell.On ? "sí" : "no");
                    element.Names.Add(switchCell.Text);
                    break;
                case EntryCell entryCell:
                    element.Kind = "entrada";
                    rowText = Join(entryCell.Label, entryCell.Text);
                    element.Names.Add(entryCell.Label);
                    element.Names.Add(entryCell.Placeholder);
                    break;
                case ViewCell viewCell:
                    if (viewCell.View != null)
                        snapshot.Rows[viewCell.View] = row;
                    var collector = new TextCollector();
                    VisitRowRoot(viewCell.View, depth + 1, collector);
                    rowText = collector.ToString();
                    break;
                default:
                    rowText = CellText(cell);
                    break;
            }
            if (list.SelectedItem != null && Equals(list.SelectedItem, row.Item))
                rowText += " (seleccionado)";
            if (!cell.IsEnabled)
                rowText += " (desactivado)";
            element.Text = rowText;
            element.Names.Insert(0, rowText);
            element.Line = Format(element);
        }

        void VisitItems(ItemsView itemsView, int depth)
        {
            if (itemsView is StructuredItemsView structured)
                VisitTemplated(structured.Header, structured.HeaderTemplate, structured, depth);
            // A view is built from the template for every item of ItemsSource and kept, keyed by
            // item and occurrence, until the item leaves the source. On Android, CollectionView
            // and CarouselView use a RecyclerView, which makes views only for the positions on
            // screen and rebinds them to other items as they scroll. So here no view is reused for
            // another item, and a CarouselView lists all its items at once instead of showing only
            // the current one.
            var views = itemsView.TemplatedItemsCache();
            var used = new HashSet<(object, int)>();
            var count = 0;
            var source = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            var grouped = itemsView is GroupableItemsView groupable && groupable.IsGrouped;
            var occurrences = new Dictionary<object, int>();
            foreach (var entry in source)
            {
                var items = grouped && entry is IEnumerable members && !(entry is string) ? members.Cast<object>().ToList() : new List<object> { entry };
                if (grouped)
                {
                    var groupable2 = (GroupableItemsView)itemsView;
                    var header = ItemView(itemsView, views, used, occurrences, entry, groupable2.GroupHeaderTemplate, true);
                    if (header != null)
                        Line(depth, "── " + TextOf(header) + " ──");
                }
                foreach (var item in items)
                {
                    count++;
                    var view = ItemView(itemsView, views, used, occurrences, item, itemsView.ItemTemplate, false);
                    if (view == null || !view.IsVisible)
                        continue;
                    var row = new Row { Owner = itemsView, Item = item };
                    snapshot.Rows[view] = row;
                    var element = Add("fila", string.Empty, view, depth);
                    element.Row = row;
                    var collector = new TextCollector();
                    VisitRowRoot(view, depth + 1, collector);
                    var rowText = collector.ToString();
                    if (itemsView is SelectableItemsView selectable
                        && ((selectable.SelectedItem != null && Equals(selectable.SelectedItem, item)) || (selectable.SelectedItems?.Contains(item) ?? false)))
                        rowText += " (seleccionado)";
                    if (itemsView is CarouselView carousel && Equals(carousel.CurrentItem, item))
                        rowText += " (actual)";
                    element.Text = rowText;
                    element.Names.Insert(0, rowText);
                    element.Line = Format(element);
                }
            }
            foreach (var key in views.Keys.Where(k => !used.Contains(k)).ToList())
            {
                itemsView.RemoveLogicalChild(views[key]);
                views.Remove(key);
            }
            if (count == 0)
            {
                if (itemsView.EmptyView is View emptyView)
                    Visit(emptyView, depth, null);
                else if (itemsView.EmptyViewTemplate != null || itemsView.EmptyView != null)
                    VisitTemplated(itemsView.EmptyView, itemsView.EmptyViewTemplate, itemsView, depth);
                else
                    Line(depth, "(lista vacía)");
            }
            if (itemsView is StructuredItemsView structuredFooter)
                VisitTemplated(structuredFooter.Footer, structuredFooter.FooterTemplate, structuredFooter, depth);
        }

        View ItemView(ItemsView itemsView, Dictionary<(object, int), View> views, HashSet<(object, int)> used, Dictionary<object, int> occurrences, object item, DataTemplate template, bool header)
        {
            if (header && template == null)
                return null;
            var marker = item ?? (object)typeof(void);
            occurrences.TryGetValue(marker, out var occurrence);
            occurrences[marker] = occurrence + 1;
            var key = (marker, header ? -1 - occurrence : occurrence);
            used.Add(key);
            if (views.TryGetValue(key, out var existing))
                return existing;
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, itemsView);
            var content = template?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            itemsView.AddLogicalChild(view);
            views[key] = view;
            snapshot.Changed = true;
            return view;
        }

        void VisitTemplated(object content, DataTemplate template, Element owner, int depth)
        {
            if (content is View view)
            {
                Visit(view, depth, null);
                return;
            }
            if (template == null)
            {
                if (content != null)
                    Add(string.Empty, content.ToString(), owner, depth, content.ToString());
                return;
            }
            var key = (object)template;
            if (!templatedViews.TryGetValue(key, out var created))
            {
                if (template is DataTemplateSelector selector)
                    template = selector.SelectTemplate(content, owner);
                created = template.CreateContent() as View;
                if (created == null)
                    return;
                created.BindingContext = content;
                (owner as ItemsView)?.AddLogicalChild(created);
                templatedViews.Add(key, created);
                snapshot.Changed = true;
            }
            Visit(created, depth, null);
        }

        static IEnumerable<Element> Children(Element element)
        {
            if (element is Grid grid)
                return grid.Children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn).ToList();
            if (element is Layout layout)
                return ((ILayoutController)layout).Children.ToList();
            var logical = ((IElementController)element).LogicalChildren;
            if (logical.Count > 0)
                return logical.ToList();
            var type = element.GetType();
            if (type.GetProperty("Content", BindingFlags.Public | BindingFlags.Instance)?.GetValue(element) is View content)
                return new[] { content };
            if (type.GetProperty("Children", BindingFlags.Public | BindingFlags.Instance)?.GetValue(element) is IEnumerable children)
                return children.OfType<Element>().ToList();
            return Enumerable.Empty<Element>();
        }

        static bool HasTap(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        /// <summary>The text a view shows, all of it (a row, a group header, a radio button's content).</summary>
        string TextOf(View view)
        {
            var collector = new TextCollector();
            var (elements, length, wasNumbered) = (snapshot.Elements.Count, text.Length, numbered);
            numbered = false;
            VisitRowRoot(view, 0, collector);
            snapshot.Elements.RemoveRange(elements, snapshot.Elements.Count - elements);
            text.Length = length;
            numbered = wasNumbered;
            return collector.ToString();
        }

        static string LabelText(Label label)
        {
            var value = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
            if (label.TextType == TextType.Html)
                value = StripTags(value);
            return value ?? string.Empty;
        }

        static string CellText(Cell cell)
        {
            switch (cell)
            {
                case TextCell textCell: return string.IsNullOrWhiteSpace(textCell.Detail) ? textCell.Text ?? string.Empty : Join(textCell.Text, textCell.Detail, " · ");
                case ViewCell viewCell when viewCell.View != null:
                    return string.Join(" · ", Descendants(viewCell.View).OfType<Label>().Where(l => l.IsVisible).Select(LabelText).Where(t => !string.IsNullOrWhiteSpace(t)));
                default: return cell.ToString();
            }
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            yield return element;
            foreach (var child in Children(element))
                foreach (var descendant in Descendants(child))
                    yield return descendant;
        }

        /// <summary>The label beside a switch, check box or picker in the same layout.</summary>
        static string Caption(View view)
        {
            if (!(view.Parent is Layout parent))
                return null;
            var siblings = Children(parent).OfType<View>().ToList();
            var index = siblings.IndexOf(view);
            for (var i = index - 1; i >= 0; i--)
                if (siblings[i] is Label before && before.IsVisible && !string.IsNullOrWhiteSpace(LabelText(before)))
                    return LabelText(before);
            for (var i = index + 1; i < siblings.Count; i++)
                if (siblings[i] is Label after && after.IsVisible && !string.IsNullOrWhiteSpace(LabelText(after)))
                    return LabelText(after);
            return null;
        }

        static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case FontImageSource font: return "icono";
                case null: return "imagen";
                default: return "imagen";
            }
        }

        static string Disabled(VisualElement element) => element.IsEnabled ? string.Empty : " (desactivado)";

        static string Join(string caption, string value, string separator = ": ") =>
            string.IsNullOrWhiteSpace(caption) ? value ?? string.Empty : caption + separator + value;

        static string StripTags(string html) => html == null ? null : Regex.Replace(Regex.Replace(html, "<[^>]+>", " "), @"\s+", " ").Trim();

        static string Shorten(string value) => value == null || value.Length <= 60 ? value : value.Substring(0, 60) + "…";

        #endregion

        #region Lines

        void AddInput(string kind, string placeholder, string value, bool password, bool readOnly, View view, int depth)
        {
            var shown = password && !string.IsNullOrEmpty(value) ? new string('*', value.Length) : value ?? string.Empty;
            var line = (string.IsNullOrEmpty(placeholder) ? string.Empty : placeholder + ": ") + shown + (readOnly ? " (solo lectura)" : string.Empty) + Disabled(view);
            var names = new List<string> { placeholder, Caption(view) };
            if (!password)
                names.Add(value);
            Add(kind, line, view, depth, names.ToArray());
        }

        void RenderDialog(Dialog dialog)
        {
            Line(0, "┌─ " + dialog.Kind + (string.IsNullOrEmpty(dialog.Title) ? string.Empty : ": " + dialog.Title));
            if (!string.IsNullOrEmpty(dialog.Message))
                foreach (var part in dialog.Message.Replace("\r", string.Empty).Split('\n'))
                    Line(0, "│ " + part);
            if (dialog.HasInput)
            {
                var input = Add("entrada", (string.IsNullOrEmpty(dialog.Placeholder) ? string.Empty : dialog.Placeholder + ": ") + dialog.Input, null, 1, dialog.Placeholder);
                input.Dialog = dialog;
            }
            foreach (var button in dialog.Buttons)
            {
                var element = Add("diálogo", button, null, 1, button);
                element.Dialog = dialog;
                element.Button = button;
            }
            Line(0, "└─");
        }

        ScreenElement Add(string kind, string value, object target, int depth, params string[] names)
        {
            var element = new ScreenElement
            {
                Kind = kind,
                Text = value ?? string.Empty,
                Target = target,
                Depth = depth,
                Number = numbered ? snapshot.Elements.Count(e => e.Number > 0) + 1 : 0
            };
            element.Names.Add(element.Text);
            element.Names.AddRange(names.Where(n => !string.IsNullOrWhiteSpace(n)));
            element.Line = Format(element);
            snapshot.Elements.Add(element);
            text.Append('\0').Append(snapshot.Elements.Count - 1).Append('\n');
            return element;
        }

        static string Format(ScreenElement element)
        {
            var body = element.Kind == "fila" ? "• " + element.Text
                : element.Kind.Length == 0 ? element.Text
                : element.Kind == "diálogo" ? "[" + element.Text + "]"
                : "[" + element.Kind + "] " + element.Text;
            return body.Replace("\r", string.Empty).Replace("\n", " ⏎ ");
        }

        void Line(int depth, string value) => text.Append(new string(' ', 5 + 2 * depth)).Append(value).Append('\n');

        #endregion

        /// <summary>The final text: element lines are filled in last, since rows learn their text after their children.</summary>
        static string Write(Snapshot snapshot, string lines)
        {
            var result = new StringBuilder();
            foreach (var raw in lines.Split('\n'))
            {
                if (raw.Length == 0)
                    continue;
                if (raw[0] == '\0')
                {
                    var element = snapshot.Elements[int.Parse(raw.Substring(1), CultureInfo.InvariantCulture)];
                    result.Append(element.Number > 0 ? element.Number.ToString(CultureInfo.InvariantCulture).PadLeft(3) + ". " : "   - ")
                        .Append(new string(' ', 2 * element.Depth)).Append(element.Line).Append('\n');
                }
                else
                    result.Append(raw).Append('\n');
            }
            return result.ToString();
        }
    }

    static class ItemsViewExtensions
    {
        static readonly ConditionalWeakTable<ItemsView, Dictionary<(object, int), View>> caches = new ConditionalWeakTable<ItemsView, Dictionary<(object, int), View>>();

        public static Dictionary<(object, int), View> TemplatedItemsCache(this ItemsView itemsView) => caches.GetValue(itemsView, _ => new Dictionary<(object, int), View>());
    }
}
