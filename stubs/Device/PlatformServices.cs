// Stands in for the Xamarin.Forms Android platform services of the phone: the main thread, timers,
// the animation ticker, named font sizes, measures of native views, the system styles and the
// screen's size, with no renderer behind them (the text screen draws the pages).
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// Answers Xamarin.Forms's platform questions for the text screen. Main-thread work and timers
    /// go to the MainLoop as posted items, fixed values stand in for the theme, colours and font
    /// sizes, and native sizes are estimated from text length rather than measured. StartTimer
    /// hands each timer to the screen, which disposes it when it closes, and a timer re-arms only
    /// after its callback returns true.
    /// </summary>
    sealed class HeadlessPlatformServices : IPlatformServices
    {
        readonly Screen screen;
        readonly MainLoop loop;
        static readonly HttpClient http = new HttpClient();

        public HeadlessPlatformServices(Screen screen, MainLoop loop)
        {
            this.screen = screen;
            this.loop = loop;
        }

        public bool IsInvokeRequired => !loop.IsOnThread;

        /// <summary>
        /// Always Light here; the phone's own dark-mode setting is never read.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(action);

        public Ticker CreateTicker() => new HeadlessTicker(loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var text = new StringBuilder();
                foreach (var b in bytes)
                    text.Append(b.ToString("x2"));
                return text.ToString();
            }
        }

        // Android's sizes for the named fonts (sp).
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default in this stub, unlike the Android platform, which looks
        /// the name up among Android's own colours.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
        }

        // The app's own store (UriImageSource keeps its image cache there): a folder of the phone's.
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStore(Path.Combine(Path.GetTempPath(), "phone-store"));

        /// <summary>
        /// Only prints the address; no browser opens, unlike on the phone.
        /// </summary>
        public void OpenUriAction(Uri uri) => screen.Print("[navegador] " + uri.AbsoluteUri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => loop.Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, Timeout.Infinite, Timeout.Infinite);
            screen.Keep(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => screen.Quit();

        // What the Android views would measure, roughly, for a 411 x 731 dp screen.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // An unbounded or non-positive constraint falls back to the whole screen. A label
            // takes 7 dp per character and 19 dp per line, so 100 characters in 411 dp give 700
            // dp, two lines, and 411 x 38; the Android platform measures the real native view
            // instead.
            var width = double.IsInfinity(widthConstraint) || widthConstraint <= 0 ? Screen.Width : widthConstraint;
            var height = double.IsInfinity(heightConstraint) || heightConstraint <= 0 ? Screen.Height : heightConstraint;
            Size size;
            switch (view)
            {
                case Label label:
                    var text = label.FormattedText?.ToString() ?? label.Text ?? string.Empty;
                    var textWidth = text.Length * 7.0;
                    var lines = Math.Max(1, Math.Ceiling(textWidth / width));
                    size = new Size(Math.Min(textWidth, width), lines * 19);
                    break;
                case Button button:
                    size = new Size(Math.Min((button.Text ?? string.Empty).Length * 8 + 32, width), 48);
                    break;
                case Entry _:
                case Editor _:
                case Picker _:
                case DatePicker _:
                case TimePicker _:
                case SearchBar _:
                    size = new Size(width, 48);
                    break;
                case Switch _:
                    size = new Size(52, 32);
                    break;
                case CheckBox _:
                    size = new Size(32, 32);
                    break;
                case ActivityIndicator _:
                    size = new Size(48, 48);
                    break;
                case ProgressBar _:
                    size = new Size(width, 4);
                    break;
                case Slider _:
                case Stepper _:
                    size = new Size(Math.Min(width, 120), 40);
                    break;
                case WebView _:
                case ListView _:
                case ItemsView _:
                    size = new Size(width, Math.Min(height, Screen.Height));
                    break;
                default:
                    size = new Size(24, 24);
                    break;
            }
            return new SizeRequest(size, size);
        }
    }

    /// <summary>The animation clock: each tick moves animations on by a second, so they end at once.</summary>
    sealed class HeadlessTicker : Ticker
    {
        readonly MainLoop loop;
        Timer timer;

        public HeadlessTicker(MainLoop loop)
        {
            this.loop = loop;
        }

        public bool Running => timer != null;

        protected override void EnableTimer()
        {
            timer = timer ?? new Timer(_ => loop.Post(() => SendSignals(1000), background: true), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    /// <summary>The phone's screen: 1080 x 1920 pixels at 2.625 pixels a dp.</summary>
    sealed class HeadlessDeviceInfo : Xamarin.Forms.Internals.DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(Screen.Width, Screen.Height);

        public override double ScalingFactor => 2.625;
    }

    /// <summary>The app's isolated store, as files under one folder.</summary>
    sealed class AppStore : IIsolatedStorageFile
    {
        readonly string root;

        public AppStore(string root)
        {
            this.root = root;
            Directory.CreateDirectory(root);
        }

        string Full(string path) => Path.Combine(root, path.TrimStart('/', '\\'));

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    /// <summary>The system styles that Device.Styles names, as Android gives them.</summary>
    sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            resources[Device.Styles.TitleStyleKey] = LabelStyle(22);
            resources[Device.Styles.SubtitleStyleKey] = LabelStyle(16);
            resources[Device.Styles.BodyStyleKey] = LabelStyle(14);
            resources[Device.Styles.CaptionStyleKey] = LabelStyle(12);
            resources[Device.Styles.ListItemTextStyleKey] = LabelStyle(16);
            resources[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14);
            return resources;
        }

        static Style LabelStyle(double fontSize)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            return style;
        }
    }
}
