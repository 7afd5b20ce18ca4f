// Stands in for the UXDivers Grial UI kit (not served here): TabControl, TabItem and TabStripPlacement,
// with only the members that dratatia.movil uses.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>Where the tab strip sits: above or below the tab content.</summary>
    public enum TabStripPlacement
    {
        Top,
        Bottom
    }

    /// <summary>
    /// A tab strip with one tappable header per tab (each TabItem, drawn through TabItemControlTemplate)
    /// and a content area that shows only the selected tab's Content.
    /// </summary>
    [ContentProperty(nameof(Tabs))]
    public class TabControl : ContentView
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(TabControl), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((TabControl)b).UpdateSelection());

        public static readonly BindableProperty TabStripPlacementProperty = BindableProperty.Create(
            nameof(TabStripPlacement), typeof(TabStripPlacement), typeof(TabControl), TabStripPlacement.Top,
            propertyChanged: (b, o, n) => ((TabControl)b).UpdateLayout());

        public static readonly BindableProperty TabStripHeightProperty = BindableProperty.Create(
            nameof(TabStripHeight), typeof(double), typeof(TabControl), -1d,
            propertyChanged: (b, o, n) => ((TabControl)b).UpdateLayout());

        public static readonly BindableProperty TabStripBackgroundColorProperty = BindableProperty.Create(
            nameof(TabStripBackgroundColor), typeof(Color), typeof(TabControl), Color.Default,
            propertyChanged: (b, o, n) => ((TabControl)b)._strip.BackgroundColor = (Color)n);

        public static readonly BindableProperty TabContentBackgroundColorProperty = BindableProperty.Create(
            nameof(TabContentBackgroundColor), typeof(Color), typeof(TabControl), Color.Default,
            propertyChanged: (b, o, n) => ((TabControl)b)._content.BackgroundColor = (Color)n);

        public static readonly BindableProperty TabContentHeightProperty = BindableProperty.Create(
            nameof(TabContentHeight), typeof(double), typeof(TabControl), -1d,
            propertyChanged: (b, o, n) => ((TabControl)b).UpdateLayout());

        public static readonly BindableProperty TabItemStyleProperty = BindableProperty.Create(
            nameof(TabItemStyle), typeof(Style), typeof(TabControl), null,
            propertyChanged: (b, o, n) => ((TabControl)b).BuildTabs());

        public static readonly BindableProperty TabItemControlTemplateProperty = BindableProperty.Create(
            nameof(TabItemControlTemplate), typeof(ControlTemplate), typeof(TabControl), null,
            propertyChanged: (b, o, n) => ((TabControl)b).BuildTabs());

        public static readonly BindableProperty TabStripStyleProperty = BindableProperty.Create(
            nameof(TabStripStyle), typeof(Style), typeof(TabControl), null,
            propertyChanged: (b, o, n) => ((TabControl)b)._strip.Style = (Style)n);

        public static readonly BindableProperty AnimateTransitionProperty = BindableProperty.Create(
            nameof(AnimateTransition), typeof(bool), typeof(TabControl), false);

        // Header shown for a tab when no TabItemControlTemplate is given: the tab's text.
        static readonly ControlTemplate DefaultTabItemTemplate = new ControlTemplate(() =>
        {
            var label = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            label.SetBinding(Label.TextProperty, new TemplateBinding(nameof(TabItem.Text)));
            label.SetBinding(Label.TextColorProperty, new TemplateBinding(nameof(TabItem.CurrentTextColor)));
            return label;
        });

        readonly Grid _root = new Grid { RowSpacing = 0 };
        readonly Grid _strip = new Grid { ColumnSpacing = 0 };
        readonly Grid _content = new Grid();

        public TabControl()
        {
            var tabs = new ObservableCollection<TabItem>();
            tabs.CollectionChanged += (s, e) => BuildTabs();
            Tabs = tabs;
            _root.Children.Add(_strip);
            _root.Children.Add(_content);
            Content = _root;
            UpdateLayout();
        }

        public ObservableCollection<TabItem> Tabs { get; }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public TabStripPlacement TabStripPlacement
        {
            get => (TabStripPlacement)GetValue(TabStripPlacementProperty);
            set => SetValue(TabStripPlacementProperty, value);
        }

        public double TabStripHeight
        {
            get => (double)GetValue(TabStripHeightProperty);
            set => SetValue(TabStripHeightProperty, value);
        }

        public Color TabStripBackgroundColor
        {
            get => (Color)GetValue(TabStripBackgroundColorProperty);
            set => SetValue(TabStripBackgroundColorProperty, value);
        }

        public Color TabContentBackgroundColor
        {
            get => (Color)GetValue(TabContentBackgroundColorProperty);
            set => SetValue(TabContentBackgroundColorProperty, value);
        }

        public double TabContentHeight
        {
            get => (double)GetValue(TabContentHeightProperty);
            set => SetValue(TabContentHeightProperty, value);
        }

        public Style TabItemStyle
        {
            get => (Style)GetValue(TabItemStyleProperty);
            set => SetValue(TabItemStyleProperty, value);
        }

        public ControlTemplate TabItemControlTemplate
        {
            get => (ControlTemplate)GetValue(TabItemControlTemplateProperty);
            set => SetValue(TabItemControlTemplateProperty, value);
        }

        public Style TabStripStyle
        {
            get => (Style)GetValue(TabStripStyleProperty);
            set => SetValue(TabStripStyleProperty, value);
        }

        public bool AnimateTransition
        {
            get => (bool)GetValue(AnimateTransitionProperty);
            set => SetValue(AnimateTransitionProperty, value);
        }

        /// <summary>Puts the strip row above or below the content row, with their heights.</summary>
        void UpdateLayout()
        {
            var stripRow = new RowDefinition { Height = TabStripHeight >= 0 ? new GridLength(TabStripHeight) : GridLength.Auto };
            var contentRow = new RowDefinition { Height = TabContentHeight >= 0 ? new GridLength(TabContentHeight) : GridLength.Star };
            bool top = TabStripPlacement == TabStripPlacement.Top;
            _root.RowDefinitions.Clear();
            _root.RowDefinitions.Add(top ? stripRow : contentRow);
            _root.RowDefinitions.Add(top ? contentRow : stripRow);
            Grid.SetRow(_strip, top ? 0 : 1);
            Grid.SetRow(_content, top ? 1 : 0);
        }

        /// <summary>
        /// One header column per tab in the strip (the TabItem itself, skinned by TabItemControlTemplate and
        /// styled by TabItemStyle), and one host per tab in the content area.
        /// </summary>
        void BuildTabs()
        {
            _strip.Children.Clear();
            _strip.ColumnDefinitions.Clear();
            foreach (ContentView oldHost in _content.Children)
                oldHost.Content = null;
            _content.Children.Clear();

            for (int i = 0; i < Tabs.Count; i++)
            {
                var tab = Tabs[i];
                tab.Owner = this;
                if (tab.Style == null || tab.Style == tab.AppliedTabStyle)
                {
                    tab.Style = TabItemStyle;
                    tab.AppliedTabStyle = TabItemStyle;
                }
                tab.ControlTemplate = TabItemControlTemplate ?? DefaultTabItemTemplate;

                _strip.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                Grid.SetColumn(tab, i);
                _strip.Children.Add(tab);

                var host = new ContentView { Content = tab.Content };
                _content.Children.Add(host);
            }
            UpdateSelection();
        }

        /// <summary>Called by a tab when its Content changes after it was added.</summary>
        internal void OnTabContentChanged(TabItem tab)
        {
            int index = Tabs.IndexOf(tab);
            if (index >= 0 && index < _content.Children.Count)
                ((ContentView)_content.Children[index]).Content = tab.Content;
        }

        /// <summary>Called by a tab's header when it is tapped.</summary>
        internal void Select(TabItem tab)
        {
            int index = Tabs.IndexOf(tab);
            if (index >= 0)
                SelectedIndex = index;
        }

        void UpdateSelection()
        {
            for (int i = 0; i < Tabs.Count; i++)
            {
                bool selected = i == SelectedIndex;
                Tabs[i].SetSelected(selected);
                if (i < _content.Children.Count)
                    _content.Children[i].IsVisible = selected;
            }
        }
    }

    /// <summary>
    /// One tab: its header in the strip (this view, drawn through the TabControl's TabItemControlTemplate,
    /// whose TemplateBindings read the properties below) and the Content shown while it is selected.
    /// The Current* values follow the selection.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class TabItem : TemplatedView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(TabItem), null);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            nameof(TextColor), typeof(Color), typeof(TabItem), Color.Default,
            propertyChanged: (b, o, n) => ((TabItem)b).UpdateCurrent());

        public static readonly BindableProperty TextColorSelectedProperty = BindableProperty.Create(
            nameof(TextColorSelected), typeof(Color), typeof(TabItem), Color.Default,
            propertyChanged: (b, o, n) => ((TabItem)b).UpdateCurrent());

        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            nameof(FontSize), typeof(double), typeof(TabItem), 14d);

        public static readonly BindableProperty IconImageProperty = BindableProperty.Create(
            nameof(IconImage), typeof(ImageSource), typeof(TabItem), null,
            propertyChanged: (b, o, n) => ((TabItem)b).UpdateCurrent());

        public static readonly BindableProperty IconTextProperty = BindableProperty.Create(
            nameof(IconText), typeof(string), typeof(TabItem), null,
            propertyChanged: (b, o, n) => ((TabItem)b).UpdateCurrent());

        public static readonly BindableProperty IconTextColorProperty = BindableProperty.Create(
            nameof(IconTextColor), typeof(Color), typeof(TabItem), Color.Default,
            propertyChanged: (b, o, n) => ((TabItem)b).UpdateCurrent());

        public static readonly BindableProperty IconTextColorSelectedProperty = BindableProperty.Create(
            nameof(IconTextColorSelected), typeof(Color), typeof(TabItem), Color.Default,
            propertyChanged: (b, o, n) => ((TabItem)b).UpdateCurrent());

        public static readonly BindableProperty IconTextFontFamilyProperty = BindableProperty.Create(
            nameof(IconTextFontFamily), typeof(string), typeof(TabItem), null);

        public static readonly BindableProperty IconTextFontSizeProperty = BindableProperty.Create(
            nameof(IconTextFontSize), typeof(double), typeof(TabItem), 14d);

        public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create(
            nameof(BadgeText), typeof(string), typeof(TabItem), null);

        public static readonly BindableProperty BadgeTextColorProperty = BindableProperty.Create(
            nameof(BadgeTextColor), typeof(Color), typeof(TabItem), Color.Default);

        public static readonly BindableProperty BadgeBackgroundColorProperty = BindableProperty.Create(
            nameof(BadgeBackgroundColor), typeof(Color), typeof(TabItem), Color.Default);

        public static readonly BindableProperty ContentProperty = BindableProperty.Create(
            nameof(Content), typeof(View), typeof(TabItem), null,
            propertyChanged: (b, o, n) => ((TabItem)b).Owner?.OnTabContentChanged((TabItem)b));

        static readonly BindablePropertyKey IsSelectedPropertyKey = BindableProperty.CreateReadOnly(
            nameof(IsSelected), typeof(bool), typeof(TabItem), false);
        public static readonly BindableProperty IsSelectedProperty = IsSelectedPropertyKey.BindableProperty;

        static readonly BindablePropertyKey CurrentTextColorPropertyKey = BindableProperty.CreateReadOnly(
            nameof(CurrentTextColor), typeof(Color), typeof(TabItem), Color.Default);
        public static readonly BindableProperty CurrentTextColorProperty = CurrentTextColorPropertyKey.BindableProperty;

        static readonly BindablePropertyKey CurrentIconTextColorPropertyKey = BindableProperty.CreateReadOnly(
            nameof(CurrentIconTextColor), typeof(Color), typeof(TabItem), Color.Default);
        public static readonly BindableProperty CurrentIconTextColorProperty = CurrentIconTextColorPropertyKey.BindableProperty;

        static readonly BindablePropertyKey CurrentIconTextPropertyKey = BindableProperty.CreateReadOnly(
            nameof(CurrentIconText), typeof(string), typeof(TabItem), null);
        public static readonly BindableProperty CurrentIconTextProperty = CurrentIconTextPropertyKey.BindableProperty;

        static readonly BindablePropertyKey CurrentIconImagePropertyKey = BindableProperty.CreateReadOnly(
            nameof(CurrentIconImage), typeof(ImageSource), typeof(TabItem), null);
        public static readonly BindableProperty CurrentIconImageProperty = CurrentIconImagePropertyKey.BindableProperty;

        public TabItem()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => Owner?.Select(this);
            GestureRecognizers.Add(tap);
        }

        /// <summary>The TabControl that holds this tab.</summary>
        internal TabControl Owner { get; set; }

        /// <summary>The TabItemStyle that the owner gave this tab (so it can be replaced, unlike a Style of its own).</summary>
        internal Style AppliedTabStyle { get; set; }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Color TextColorSelected
        {
            get => (Color)GetValue(TextColorSelectedProperty);
            set => SetValue(TextColorSelectedProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public ImageSource IconImage
        {
            get => (ImageSource)GetValue(IconImageProperty);
            set => SetValue(IconImageProperty, value);
        }

        public string IconText
        {
            get => (string)GetValue(IconTextProperty);
            set => SetValue(IconTextProperty, value);
        }

        public Color IconTextColor
        {
            get => (Color)GetValue(IconTextColorProperty);
            set => SetValue(IconTextColorProperty, value);
        }

        public Color IconTextColorSelected
        {
            get => (Color)GetValue(IconTextColorSelectedProperty);
            set => SetValue(IconTextColorSelectedProperty, value);
        }

        public string IconTextFontFamily
        {
            get => (string)GetValue(IconTextFontFamilyProperty);
            set => SetValue(IconTextFontFamilyProperty, value);
        }

        public double IconTextFontSize
        {
            get => (double)GetValue(IconTextFontSizeProperty);
            set => SetValue(IconTextFontSizeProperty, value);
        }

        public string BadgeText
        {
            get => (string)GetValue(BadgeTextProperty);
            set => SetValue(BadgeTextProperty, value);
        }

        public Color BadgeTextColor
        {
            get => (Color)GetValue(BadgeTextColorProperty);
            set => SetValue(BadgeTextColorProperty, value);
        }

        public Color BadgeBackgroundColor
        {
            get => (Color)GetValue(BadgeBackgroundColorProperty);
            set => SetValue(BadgeBackgroundColorProperty, value);
        }

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public bool IsSelected => (bool)GetValue(IsSelectedProperty);

        public Color CurrentTextColor => (Color)GetValue(CurrentTextColorProperty);

        public Color CurrentIconTextColor => (Color)GetValue(CurrentIconTextColorProperty);

        public string CurrentIconText => (string)GetValue(CurrentIconTextProperty);

        public ImageSource CurrentIconImage => (ImageSource)GetValue(CurrentIconImageProperty);

        internal void SetSelected(bool selected)
        {
            SetValue(IsSelectedPropertyKey, selected);
            UpdateCurrent();
        }

        /// <summary>The selected colours apply while the tab is selected (when given); otherwise the plain ones.</summary>
        void UpdateCurrent()
        {
            bool selected = IsSelected;
            SetValue(CurrentTextColorPropertyKey, selected && TextColorSelected != Color.Default ? TextColorSelected : TextColor);
            SetValue(CurrentIconTextColorPropertyKey, selected && IconTextColorSelected != Color.Default ? IconTextColorSelected : IconTextColor);
            SetValue(CurrentIconTextPropertyKey, IconText);
            SetValue(CurrentIconImagePropertyKey, IconImage);
        }
    }
}
