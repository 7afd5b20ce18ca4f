// Stands in for the Android phone itself: its window, its touch screen and its back key, as a
// text screen. The app runs on the phone's main thread (MainLoop); after every change, once the
// app is idle, the screen prints the page the phone would show, each element numbered, and it
// reads the user's commands from standard input.
//
// Commands (X is an element's number, or its text: exact, else case-insensitive contains;
// put X in "quotes" when it has spaces and is followed by a value):
//   tap X          what a finger does: a button's Clicked and Command, a tap gesture on the element
//                  or its nearest ancestor, a list row (ListView ItemTapped/SelectedItem,
//                  CollectionView SelectedItem and SelectionChangedCommand), a tab, a toolbar or
//                  menu item, a switch or check box, a search bar's search, a dialog's button
//   type X text    writes the text into an entry, editor, search bar or a prompt's field
//   pick X item    chooses a picker's item by its text; a date picker takes yyyy-MM-dd, a time picker HH:mm
//   toggle X       flips a switch, check box or radio button
//   answer text    answers the dialog on top (its button's text; a prompt takes the typed text)
//   back           the hardware back key (dialog, popup or modal page, navigation, menu)
//   show           prints the screen again
//   quit           closes the app
//
// C# API for tests (the same screen, no copy of its logic); all members may be called from any
// thread except the screen's own:
//   static Screen Screen.Current                              the running screen, or null
//   static Screen Screen.Launch(Action<string[]> main, params string[] args)
//                                                             runs a program's Main (e.g. MainActivity.Main)
//                                                             without standard input: its Screen.Run call starts
//                                                             the screen and returns; Launch returns the screen
//   static Screen Screen.Start(FormsAppCompatActivity activity)  starts an activity (OnCreate on the main thread)
//   static int Screen.Run(FormsAppCompatActivity activity)    the interactive program: standard input and output
//   string Execute(string command)                            runs one command, waits until idle, returns Render();
//                                                             throws CommandException when it cannot be done
//   string Render()                                           the screen's text now
//   string WaitFor(string text, TimeSpan timeout)             pumps until the text is on screen; returns the screen,
//                                                             or throws TimeoutException with the last screen
//   bool WaitIdle(TimeSpan timeout)                           waits until the app is idle
//   IReadOnlyList<ScreenElement> Elements                     the screen's lines (Number, Kind, Text, Target)
//   T Invoke<T>(Func<T> function) / void Invoke(Action action)  runs code on the phone's main thread
//   Application Application                                   the app on screen
//   string LastMessage                                        what the last command answered besides the screen, or null
//   IReadOnlyList<Exception> Errors                           exceptions the app left unhandled on the main thread
//   TextWriter Output                                         where the screen prints (null: nowhere)
//   TimeSpan CommandTimeout                                   how long Execute waits for idle (30 s)
//   bool IsRunning; void Quit(); void Dispose()
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Phone
{
    /// <summary>A command the screen cannot carry out (no such element, nothing to answer, ...).</summary>
    public sealed class CommandException : Exception
    {
        /// <summary>
        /// Runs an activity's Application on a MainLoop thread, makes itself Xamarin.Forms's
        /// platform and keeps the dialogs that pages send through MessagingCenter. Execute runs Do
        /// on the main thread, which finds an element in a ScreenView snapshot by number or text
        /// and raises the events a touch would. It then waits for the app to settle and renders
        /// again; WaitIdle repeats until a fresh snapshot reports no change. Watch reprints when
        /// the app's own work changes the screen while no command holds commandGate. Only one
        /// screen is Current at a time, because starting another disposes the previous one.
        /// </summary>
        public CommandException(string message)
            : base(message)
        {
        }
    }

    public sealed class Screen : IDisposable
    {
        /// <summary>The screen's size in dp.</summary>
        public const double Width = 411, Height = 731;

        static readonly TimeSpan Settle = TimeSpan.FromMilliseconds(60);
        static readonly TimeSpan Quiet = TimeSpan.FromSeconds(2);

        [ThreadStatic]
        static bool launching;

        readonly MainLoop loop;
        readonly ScreenView view;
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly List<Exception> errors = new List<Exception>();
        readonly List<IDisposable> kept = new List<IDisposable>();
        readonly object printGate = new object();
        readonly object commandGate = new object();
        HeadlessTicker ticker;
        bool platformReady;
        int dialogCount;
        string lastPrinted;
        VisualElement focused;

        Screen()
        {
            loop = new MainLoop(ReportError)
            {
                WaitingForUser = () => Volatile.Read(ref dialogCount) > 0,
                Animating = () => ticker?.Running ?? false
            };
            view = new ScreenView(this);
        }

        public static Screen Current { get; private set; }

        public Application Application { get; private set; }

        public TextWriter Output { get; set; }

        public TimeSpan CommandTimeout { get; set; } = TimeSpan.FromSeconds(30);

        public string LastMessage { get; private set; }

        public bool IsRunning => loop.IsRunning;

        public IReadOnlyList<Exception> Errors
        {
            get { lock (errors) return errors.ToList(); }
        }

        public IReadOnlyList<ScreenElement> Elements => loop.Invoke(() => view.Build(dialogs).Elements);

        #region Start

        public static Screen Launch(Action<string[]> main, params string[] args)
        {
            launching = true;
            try
            {
                main(args);
            }
            finally
            {
                launching = false;
            }
            return Current ?? throw new InvalidOperationException("El programa no entregó ninguna actividad a la pantalla.");
        }

        public static Screen Start(FormsAppCompatActivity activity)
        {
            Current?.Dispose();
            HttpWatch.Start();
            var screen = new Screen();
            Current = screen;
            screen.loop.Start();
            try
            {
                screen.Application = screen.loop.Invoke(() =>
                {
                    // The activity always gets an empty Bundle, so OnCreate never sees saved
                    // state, and OnStart follows in the same work item.
                    activity.Create(new Bundle());
                    var application = activity.Application ?? throw new InvalidOperationException("OnCreate no llamó a LoadApplication.");
                    screen.Application = application;
                    application.SendStart();
                    return application;
                }, background: false);
            }
            catch
            {
                screen.Dispose();
                throw;
            }
            screen.WaitIdle(screen.CommandTimeout);
            return screen;
        }

        /// <summary>The program on the phone: prints the screen, then runs the commands typed on standard input until quit.</summary>
        public static int Run(FormsAppCompatActivity activity)
        {
            if (launching)
            {
                Start(activity);
                return 0;
            }
            var output = Console.Out;
            try
            {
                Console.OutputEncoding = Encoding.UTF8;
            }
            catch (IOException)
            {
            }
            Screen screen;
            try
            {
                screen = Start(activity);
            }
            catch (Exception e)
            {
                output.WriteLine("[error] la app no arrancó: " + e);
                return 1;
            }
            screen.Output = output;
            screen.PrintScreen(screen.Render(), true);
            foreach (var error in screen.Errors)
                screen.Print("[error] " + error.GetType().Name + ": " + error.Message);
            new Thread(screen.Watch) { IsBackground = true, Name = "pantalla" }.Start();
            string line;
            while (screen.IsRunning && (line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                if (Console.IsInputRedirected)
                    screen.Print("> " + line);
                try
                {
                    screen.Execute(line);
                }
                catch (CommandException e)
                {
                    screen.Print("? " + e.Message);
                }
                catch (InvalidOperationException) when (!screen.IsRunning)
                {
                }
            }
            screen.Quit();
            return 0;
        }

        /// <summary>What Forms.Init does on the phone: Xamarin.Forms's platform is this screen from now on.</summary>
        internal void InitPlatform()
        {
            if (platformReady)
                return;
            platformReady = true;
            Device.PlatformServices = new HeadlessPlatformServices(this, loop);
            Device.Info = new HeadlessDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            ticker = new HeadlessTicker(loop);
            Ticker.SetDefault(ticker);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, arguments) => Show(new AlertDialog(arguments)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, arguments) => Show(new ActionSheetDialog(arguments)));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, arguments) => Show(new PromptDialog(arguments)));
        }

        void Show(Dialog dialog)
        {
            dialogs.Add(dialog);
            Volatile.Write(ref dialogCount, dialogs.Count);
        }

        void Close(Dialog dialog)
        {
            dialogs.Remove(dialog);
            Volatile.Write(ref dialogCount, dialogs.Count);
        }

        internal void Keep(IDisposable resource)
        {
            lock (kept)
                kept.Add(resource);
        }

        internal void ReportError(Exception error)
        {
            lock (errors)
                errors.Add(error);
            Print("[error] " + error.GetType().Name + ": " + error.Message + " " + error.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        #endregion

        #region API

        public string Execute(string command)
        {
            lock (commandGate)
            {
                var verb = command.Trim().Split(' ')[0].ToLowerInvariant();
                if (verb == "quit")
                {
                    Quit();
                    return string.Empty;
                }
                if (!IsRunning)
                    throw new InvalidOperationException("La pantalla ya se cerró.");
                LastMessage = loop.Invoke(() => Do(command.Trim()), background: false);
                if (LastMessage != null)
                    Print(LastMessage);
                WaitIdle(CommandTimeout);
                if (!IsRunning)
                    return string.Empty;
                var screen = Render();
                PrintScreen(screen, true);
                return screen;
            }
        }

        public string Render() => loop.Invoke(() => view.Build(dialogs).Text);

        public bool WaitIdle(TimeSpan timeout)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                var left = timeout - clock.Elapsed;
                if (left <= TimeSpan.Zero || !loop.WaitQuiet(Settle, Quiet, left))
                    return false;
                if (!IsRunning)
                    return true;
                if (!loop.Invoke(() => view.Build(dialogs).Changed))
                    return true;
            }
        }

        public string WaitFor(string text, TimeSpan timeout)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                var left = timeout - clock.Elapsed;
                WaitIdle(left < TimeSpan.FromSeconds(1) ? (left > TimeSpan.Zero ? left : TimeSpan.Zero) : TimeSpan.FromSeconds(1));
                if (!IsRunning)
                    throw new InvalidOperationException("La pantalla se cerró esperando «" + text + "».");
                var screen = Render();
                if (screen.Contains(text))
                    return screen;
                if (clock.Elapsed >= timeout)
                    throw new TimeoutException("No apareció «" + text + "» en " + timeout.TotalSeconds + " s. Pantalla:\n" + screen);
                Thread.Sleep(50);
            }
        }

        public T Invoke<T>(Func<T> function) => loop.Invoke(function, background: false);

        public void Invoke(Action action) => loop.Invoke(() => { action(); return 0; }, background: false);

        public void Quit()
        {
            if (!IsRunning)
                return;
            try
            {
                loop.Invoke(() => { Application?.SendSleep(); return 0; });
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                ReportError(e);
            }
            Dispose();
        }

        public void Dispose()
        {
            loop.Stop();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            lock (kept)
            {
                foreach (var resource in kept)
                    resource.Dispose();
                kept.Clear();
            }
            if (Current == this)
                Current = null;
        }

        #endregion

        #region Printing

        internal void Print(string line)
        {
            lock (printGate)
            {
                Output?.WriteLine(line);
                Output?.Flush();
            }
        }

        void PrintScreen(string screen, bool always)
        {
            lock (printGate)
            {
                if (Output == null || (!always && screen == lastPrinted))
                    return;
                lastPrinted = screen;
                Output.WriteLine("──────────────────────────────────────────");
                Output.Write(screen);
                Output.Flush();
            }
        }

        /// <summary>Prints the screen again whenever the app changes it on its own (timers, answers from the server).</summary>
        void Watch()
        {
            var seen = loop.Activity;
            while (IsRunning)
            {
                Thread.Sleep(50);
                if (loop.Activity == seen || !Monitor.TryEnter(commandGate))
                    continue;
                try
                {
                    WaitIdle(TimeSpan.FromSeconds(5));
                    seen = loop.Activity;
                    if (IsRunning)
                        PrintScreen(Render(), false);
                }
                catch (InvalidOperationException) when (!IsRunning)
                {
                }
                finally
                {
                    Monitor.Exit(commandGate);
                }
            }
        }

        #endregion

        #region Commands

        string Do(string command)
        {
            var space = command.IndexOf(' ');
            var verb = (space < 0 ? command : command.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? string.Empty : command.Substring(space + 1).Trim();
            switch (verb)
            {
                case "show": return null;
                case "back": return Back();
                case "tap": return Tap(Resolve(Snapshot(), rest, IsTappable));
                case "type": return Type(rest);
                case "pick": return Pick(rest);
                case "toggle": return Toggle(Resolve(Snapshot(), rest, IsToggle));
                case "answer": return Answer(rest);
                default: throw new CommandException("No conozco la orden «" + verb + "» (tap, type, pick, toggle, answer, back, show, quit).");
            }
        }

        Snapshot Snapshot() => view.Build(dialogs);

        static bool IsTappable(ScreenElement e) => e.Kind.Length > 0 && e.Kind != "web" && e.Kind != "progreso";

        static bool IsInput(ScreenElement e) => e.Kind == "entrada" || e.Kind == "contraseña" || e.Kind == "texto" || e.Kind == "búsqueda";

        static bool IsPicker(ScreenElement e) => e.Kind == "selector" || e.Kind == "fecha" || e.Kind == "hora";

        static bool IsToggle(ScreenElement e) => e.Kind == "interruptor" || e.Kind == "casilla" || e.Kind == "opción";

        static ScreenElement Resolve(Snapshot snapshot, string name, Func<ScreenElement, bool> preferred)
        {
            name = Unquote(name);
            if (name.Length == 0)
                throw new CommandException("Falta el elemento (su número o su texto).");
            var element = Find(snapshot, name, preferred) ?? Find(snapshot, name, e => true);
            return element ?? throw new CommandException("No hay ningún elemento «" + name + "» en la pantalla.");
        }

        static ScreenElement Find(Snapshot snapshot, string name, Func<ScreenElement, bool> filter, bool containsToo = true)
        {
            var candidates = snapshot.Elements.Where(e => e.Number > 0 && filter(e)).ToList();
            if (int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out var number))
            {
                var byNumber = snapshot.Elements.FirstOrDefault(e => e.Number == number);
                if (byNumber != null)
                    return byNumber;
            }
            return candidates.FirstOrDefault(e => e.Names.Any(n => n == name))
                ?? candidates.FirstOrDefault(e => e.Names.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                ?? (containsToo ? candidates.FirstOrDefault(e => e.Names.Any(n => n != null && n.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)) : null);
        }

        /// <summary>Splits "X value" where X may be a number, a "quoted text" or the longest text that names an element.</summary>
        static (ScreenElement, string) ResolveWithValue(Snapshot snapshot, string rest, Func<ScreenElement, bool> filter)
        {
            if (rest.StartsWith("\"", StringComparison.Ordinal))
            {
                var end = rest.IndexOf('"', 1);
                if (end > 0)
                    return (Resolve(snapshot, rest.Substring(1, end - 1), filter), Unquote(rest.Substring(end + 1).Trim()));
            }
            var space = rest.IndexOf(' ');
            var first = space < 0 ? rest : rest.Substring(0, space);
            if (int.TryParse(first, NumberStyles.None, CultureInfo.InvariantCulture, out _))
                return (Resolve(snapshot, first, filter), Unquote(space < 0 ? string.Empty : rest.Substring(space + 1).Trim()));
            var cuts = new List<int>();
            for (var i = rest.Length; i > 0; i = rest.LastIndexOf(' ', i - 1))
                if (i == rest.Length || rest[i] == ' ')
                    cuts.Add(i);
            foreach (var contains in new[] { false, true })
                foreach (var cut in cuts)
                {
                    var element = Find(snapshot, rest.Substring(0, cut).Trim(), filter, contains);
                    if (element != null)
                        return (element, Unquote(rest.Substring(cut).Trim()));
                }
            throw new CommandException("No hay ningún elemento así en la pantalla: «" + rest + "».");
        }

        static string Unquote(string value) =>
            value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"' ? value.Substring(1, value.Length - 2) : value;

        string Tap(ScreenElement element)
        {
            if (element.Dialog != null)
            {
                if (element.Button == null)
                    return "Escribe en el campo con: type " + element.Number + " texto";
                Close(element.Dialog);
                element.Dialog.Press(element.Button);
                return null;
            }
            if (element.Kind == "pestaña")
            {
                ((TabbedPage)element.Owner).CurrentPage = (Page)element.Target;
                return null;
            }
            switch (element.Target)
            {
                case ToolbarItem item:
                    if (!item.IsEnabled)
                        return "(desactivado)";
                    ((IMenuItemController)item).Activate();
                    return null;
                case VisualElement visual when !visual.IsEnabled:
                    return "(desactivado)";
                case Button _:
                case ImageButton _:
                    var button = (IButtonController)element.Target;
                    // Pressed, Released and Clicked are raised back to back, with no time held
                    // between press and release.
                    button.SendPressed();
                    button.SendReleased();
                    button.SendClicked();
                    return null;
                case Xamarin.Forms.Switch _:
                case CheckBox _:
                case RadioButton _:
                    return Toggle(element);
                case SearchBar searchBar:
                    Focus(searchBar);
                    ((ISearchBarController)searchBar).OnSearchButtonPressed();
                    return null;
                case Entry _:
                case Editor _:
                    Focus((VisualElement)element.Target);
                    return null;
                case Picker _:
                case DatePicker _:
                case TimePicker _:
                    // Unlike a phone, a tap opens no picker dialog here; the value can only come
                    // from pick.
                    return "Elige con: pick " + element.Number + " valor";
                case Cell cell:
                    if (cell is ViewCell viewCell && viewCell.View != null)
                        return TapView(viewCell.View, element.Row);
                    return TapRow(element.Row);
                case View view:
                    return TapView(view, element.Row);
                default:
                    return "(ahí no hay nada que tocar)";
            }
        }

        /// <summary>A finger on a view: the nearest tap gesture from it upwards, else the list row it lies in.</summary>
        string TapView(View view, Row row)
        {
            var rows = Snapshot().Rows;
            for (Element element = view; element != null && !(element is Page); element = element.Parent)
            {
                if (element is VisualElement visual && !visual.IsEnabled)
                    return "(desactivado)";
                if (element is View current)
                {
                    var taps = current.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                    if (current is Label label && label.FormattedText != null)
                        taps.AddRange(label.FormattedText.Spans.SelectMany(s => s.GestureRecognizers.OfType<TapGestureRecognizer>()));
                    // Gestures that need two or more taps are dropped, because no command makes a
                    // double tap; a single tap never raises them.
                    taps.RemoveAll(t => t.NumberOfTapsRequired > 1);
                    if (taps.Count > 0)
                    {
                        foreach (var tap in taps)
                            tap.SendTapped(current);
                        return null;
                    }
                }
                if (rows.TryGetValue(element, out var found))
                    return TapRow(found);
            }
            return row != null ? TapRow(row) : "(ahí no pasa nada)";
        }

        string TapRow(Row row)
        {
            switch (row.Owner)
            {
                case ListView list:
                    if (row.Cell != null && !row.Cell.IsEnabled)
                        return "(desactivado)";
                    if (row.Cell is SwitchCell switchCell)
                        switchCell.On = !switchCell.On;
                    if (row.Group >= 0)
                        list.NotifyRowTapped(row.Group, row.Index, row.Cell);
                    else
                        list.NotifyRowTapped(row.Index, row.Cell);
                    return null;
                case SelectableItemsView selectable:
                    switch (selectable.SelectionMode)
                    {
                        case SelectionMode.Single:
                            selectable.SelectedItem = row.Item;
                            return null;
                        case SelectionMode.Multiple:
                            if (selectable.SelectedItems.Contains(row.Item))
                                selectable.SelectedItems.Remove(row.Item);
                            else
                                selectable.SelectedItems.Add(row.Item);
                            return null;
                        default:
                            return "(la lista no se deja seleccionar)";
                    }
                default:
                    return "(ahí no pasa nada)";
            }
        }

        string Type(string rest)
        {
            var (element, value) = ResolveWithValue(Snapshot(), rest, IsInput);
            if (element.Dialog != null)
            {
                var prompt = element.Dialog as PromptDialog;
                element.Dialog.Input = prompt != null && prompt.MaxLength >= 0 && value.Length > prompt.MaxLength ? value.Substring(0, prompt.MaxLength) : value;
                return null;
            }
            switch (element.Target)
            {
                case VisualElement visual when !visual.IsEnabled:
                    return "(desactivado)";
                case InputView input when input.IsReadOnly:
                    return "(solo lectura)";
                case Entry entry:
                    // The field is focused, then the whole text is set in one step, so TextChanged
                    // fires at most once rather than per key. The field keeps focus, so neither
                    // Unfocused nor Completed is raised, as no return key is pressed.
                    Focus(entry);
                    ((IElementController)entry).SetValueFromRenderer(Entry.TextProperty, Limit(value, entry.MaxLength));
                    return null;
                case Editor editor:
                    Focus(editor);
                    ((IElementController)editor).SetValueFromRenderer(Editor.TextProperty, Limit(value, editor.MaxLength));
                    return null;
                case SearchBar searchBar:
                    Focus(searchBar);
                    ((IElementController)searchBar).SetValueFromRenderer(SearchBar.TextProperty, Limit(value, searchBar.MaxLength));
                    return null;
                case EntryCell entryCell:
                    // An entry cell gets the text with no focus and no length limit.
                    entryCell.Text = value;
                    return null;
                default:
                    throw new CommandException("En «" + element.Text + "» no se puede escribir.");
            }
        }

        /// <summary>
        /// Cuts at MaxLength, as a keyboard would stop taking keys. For example, MaxLength 5 and
        /// "abcdefg" give "abcde"; a negative MaxLength leaves the text whole.
        /// </summary>
        static string Limit(string value, int maxLength) => maxLength >= 0 && value.Length > maxLength ? value.Substring(0, maxLength) : value;

        void Focus(VisualElement element)
        {
            if (focused == element)
                return;
            if (focused != null)
                ((IElementController)focused).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            focused = element;
            ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
        }

        void Unfocus()
        {
            if (focused == null)
                return;
            var element = focused;
            focused = null;
            ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        string Pick(string rest)
        {
            var (element, value) = ResolveWithValue(Snapshot(), rest, IsPicker);
            if (element.Target is VisualElement visual && !visual.IsEnabled)
                return "(desactivado)";
            switch (element.Target)
            {
                case Picker picker:
                    var items = picker.Items;
                    var index = items.IndexOf(value);
                    if (index < 0)
                        index = items.ToList().FindIndex(i => string.Equals(i, value, StringComparison.OrdinalIgnoreCase));
                    if (index < 0)
                        index = items.ToList().FindIndex(i => i != null && i.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0);
                    if (index < 0)
                        throw new CommandException("«" + value + "» no está entre las opciones: " + string.Join(" | ", items));
                    Focus(picker);
                    picker.SelectedIndex = index;
                    Unfocus();
                    return null;
                case DatePicker datePicker:
                    // Besides yyyy-MM-dd, it also accepts dd/MM/yyyy and d/M/yyyy. The date is set
                    // while the picker holds focus, and no date dialog appears.
                    if (!DateTime.TryParseExact(value, new[] { "yyyy-MM-dd", "dd/MM/yyyy", "d/M/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                        throw new CommandException("La fecha va como yyyy-MM-dd: «" + value + "».");
                    Focus(datePicker);
                    datePicker.Date = date;
                    Unfocus();
                    return null;
                case TimePicker timePicker:
                    if (!TimeSpan.TryParseExact(value, new[] { @"hh\:mm", @"h\:mm" }, CultureInfo.InvariantCulture, out var time))
                        throw new CommandException("La hora va como HH:mm: «" + value + "».");
                    Focus(timePicker);
                    timePicker.Time = time;
                    Unfocus();
                    return null;
                default:
                    throw new CommandException("«" + element.Text + "» no es un selector.");
            }
        }

        string Toggle(ScreenElement element)
        {
            if (element.Target is VisualElement visual && !visual.IsEnabled)
                return "(desactivado)";
            switch (element.Target)
            {
                case Xamarin.Forms.Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
                case CheckBox checkBox:
                    checkBox.IsChecked = !checkBox.IsChecked;
                    return null;
                case RadioButton radio:
                    // An ungrouped radio button ends up checked on every toggle. A grouped one
                    // flips, so toggling a checked one clears it, which a finger on a phone's
                    // radio button does not.
                    radio.IsChecked = !radio.IsChecked || radio.GroupName == null;
                    return null;
                case SwitchCell switchCell:
                    switchCell.On = !switchCell.On;
                    return null;
                default:
                    throw new CommandException("«" + element.Text + "» no se enciende ni se apaga.");
            }
        }

        string Answer(string text)
        {
            var dialog = dialogs.LastOrDefault() ?? throw new CommandException("No hay ningún diálogo que responder.");
            text = Unquote(text);
            var button = dialog.Buttons.FirstOrDefault(b => b == text)
                ?? dialog.Buttons.FirstOrDefault(b => string.Equals(b, text, StringComparison.OrdinalIgnoreCase))
                ?? (dialog.HasInput ? null : dialog.Buttons.FirstOrDefault(b => b.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
            if (button == null)
            {
                if (!dialog.HasInput)
                    throw new CommandException("El diálogo no tiene el botón «" + text + "»: " + string.Join(" | ", dialog.Buttons));
                dialog.Input = text;
                button = dialog.Buttons[0];
            }
            Close(dialog);
            dialog.Press(button);
            return null;
        }

        string Back()
        {
            var dialog = dialogs.LastOrDefault();
            if (dialog != null)
            {
                Close(dialog);
                dialog.Dismiss();
                return null;
            }
            var main = Application?.MainPage;
            if (main == null)
                return "(atrás: no hay página)";
            var modals = main.Navigation.ModalStack;
            if (modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed())
                    main.Navigation.PopModalAsync();
                return null;
            }
            // When no page takes the key, the app stays on screen and gets no OnSleep, unlike a
            // phone, which would send it to the background.
            return main.SendBackButtonPressed() ? null : "(atrás: no hay página anterior; en el teléfono la app pasaría a segundo plano)";
        }

        #endregion
    }
}
