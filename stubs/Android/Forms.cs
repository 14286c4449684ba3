// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Forms and
// Xamarin.Forms.Platform.Android): the platform services on the main-thread queue, the app's
// registered renderers created for their elements and placed on the screen (their elements may
// change on the main thread alone), modal pages, alerts that wait for the user, the Back key, and
// Application.Properties kept in the app's data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        internal static Context Context { get; private set; }

        public static void SetFlags(params string[] flags)
        {
        }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            // The idiom is always Phone here, where Xamarin.Forms chooses Phone or Tablet from the
            // screen size.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, so none of the Device.Styles entries that Xamarin.Forms supplies on
        /// Android can be found.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Application.Properties in the app's data folder, one "key type value" line each.
    /// </summary>
    class Deserializer : IDeserializer
    {
        static string File => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Forms.Context.PackageName, "PropertyStore.forms");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (System.IO.File.Exists(File))
            {
                foreach (string[] line in System.IO.File.ReadAllLines(File).Select(l => l.Split(new[] { '\t' }, 3)))
                {
                    properties[line[0]] = Convert.ChangeType(line[2], Type.GetType(line[1]), CultureInfo.InvariantCulture);
                }
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            // Values go out as text with their type name and come back through Convert.ChangeType,
            // so only types that convert from a string return; Xamarin.Forms writes the whole
            // dictionary with DataContractSerializer to isolated storage instead.
            System.IO.File.WriteAllLines(File, properties.Select(p => $"{p.Key}\t{p.Value.GetType().FullName}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));
            return Task.CompletedTask;
        }
    }

    class AndroidPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        /// <summary>
        /// Always Light here, where Xamarin.Forms follows the phone's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

        public Ticker CreateTicker() => new QueueTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }
        }

        public string GetMD5Hash(string input) => GetHash(input);

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            // Fixed sizes that ignore useOldSizes and the element type, both of which
            // Xamarin.Forms uses to choose a size.
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                case NamedSize.Caption: return 12;
                default: return 16;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Throws, where Xamarin.Forms downloads the URI over HTTP.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("The phone has no network.");

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// Only logs the URI, where Xamarin.Forms opens it in another app through a view intent.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.Error.WriteLine($"opening {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Looper.MainLooper.Post(() =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }), null, interval, interval);
        }

        public void QuitApplication() => (Forms.Context as global::Android.App.Activity)?.Finish();

        /// <summary>
        /// The size that the native view would ask for: text by its length and font size, a slider
        /// and a button at their usual height, an image at 48 dp.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            Size size;
            switch (view)
            {
                case Label label:
                    double fontSize = label.FontSize > 0 ? label.FontSize : 16;
                    string[] lines = (label.Text ?? string.Empty).Split('\n');
                    // Text is estimated at half the font size per character instead of being
                    // measured: "Hello" at size 16 gives 40 wide and, on one row, 19.2 high.
                    double width = lines.Max(l => l.Length) * fontSize * 0.5;
                    double rows = Math.Max(1, lines.Sum(l => Math.Ceiling(l.Length * fontSize * 0.5 / Math.Max(1, Math.Min(width, widthConstraint)))));
                    size = new Size(Math.Min(width, widthConstraint), rows * fontSize * 1.2);
                    break;
                case Slider _:
                    size = new Size(Math.Min(200, widthConstraint), 40);
                    break;
                case Button button:
                    size = new Size((button.Text ?? string.Empty).Length * 8 + 32, 40);
                    break;
                default:
                    size = new Size(48, 48);
                    break;
            }
            return new SizeRequest(size);
        }

        class QueueTicker : Ticker
        {
            Timer timer;

            protected override void EnableTimer()
            {
                timer = new Timer(_ => Looper.MainLooper.Post(() => SendSignals()), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.View, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public global::Android.Views.View View => this;

        public void SetElement(VisualElement element)
        {
            TElement oldElement = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        public ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            // Only stores the control; Xamarin.Forms also adds it to the renderer as a child view.
            Control = control;
        }
    }

    public class FrameRenderer : VisualElementRenderer<Frame>
    {
        public FrameRenderer(Context context) : base(context)
        {
        }
    }

    public class SliderRenderer : ViewRenderer<Slider, global::Android.Widget.SeekBar>
    {
        public SliderRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
            {
                // The SeekBar is not kept in step with the slider's Value, Minimum and Maximum,
                // and its moves don't reach the slider, as the real renderer's change listener
                // makes them.
                SetNativeControl(new global::Android.Widget.SeekBar(Context));
            }
        }
    }

    public static class ResourceManager
    {
        /// <summary>
        /// A drawable by its file name, or null when the app has none of that name.
        /// </summary>
        public static global::Android.Graphics.Drawables.Drawable GetDrawable(Context context, string name)
        {
            int id = context.Resources.GetIdentifier(Path.GetFileNameWithoutExtension(name), "drawable", context.PackageName);
            return id == 0 ? null : AndroidX.Core.Content.ContextCompat.GetDrawable(context, id);
        }
    }

    /// <summary>
    /// Shows the app's pages on the activity's screen: main page and modal stack, renderers and
    /// the open alert.
    /// </summary>
    public class Platform : INavigation
    {
        readonly global::Android.App.Activity activity;
        readonly List<Page> modalStack = new List<Page>();
        readonly List<IVisualElementRenderer> renderers = new List<IVisualElementRenderer>();

        internal Platform(global::Android.App.Activity activity, Application application)
        {
            this.activity = activity;
            Application = application;
            application.NavigationProxy.Inner = this;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => OpenAlert = alert);
        }

        public Application Application { get; }

        public Page TopPage => modalStack.LastOrDefault() ?? Application.MainPage;

        public AlertArguments OpenAlert { get; private set; }

        public IReadOnlyList<IVisualElementRenderer> Renderers => renderers;

        public IReadOnlyList<Page> ModalStack => modalStack;

        public IReadOnlyList<Page> NavigationStack => new Page[0];

        /// <summary>
        /// The user presses the alert's button with that text; false when the alert has none.
        /// </summary>
        public bool PressAlert(string text)
        {
            AlertArguments alert = OpenAlert;
            if (alert == null || (text != alert.Accept && text != alert.Cancel))
            {
                return false;
            }
            OpenAlert = null;
            alert.SetResult(text == alert.Accept);
            return true;
        }

        /// <summary>
        /// The Back key: the top page may handle it; else a modal page is popped, or the activity
        /// closes.
        /// </summary>
        public void Back()
        {
            if (TopPage.SendBackButtonPressed())
            {
                return;
            }
            if (modalStack.Count > 0)
            {
                _ = Application.NavigationProxy.PopModalAsync();
            }
            else
            {
                activity.Finish();
            }
        }

        internal void Show(Page page)
        {
            foreach (VisualElement element in new Element[] { page }.Concat(page.Descendants()).OfType<VisualElement>())
            {
                Attach(element);
            }
            page.DescendantAdded += (sender, e) => Attach(e.Element as VisualElement);
            var metrics = activity.Resources.DisplayMetrics;
            page.Layout(new Rectangle(0, 0, metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density));
        }

        void Attach(VisualElement element)
        {
            if (element == null)
            {
                return;
            }
            element.IsPlatformEnabled = true;
            Type type = Registrar.Registered.GetHandlerTypeForObject(element);
            // An element with no registered renderer gets none here, where Xamarin.Forms falls
            // back to a built-in default renderer.
            if (type != null && typeof(IVisualElementRenderer).IsAssignableFrom(type))
            {
                var renderer = (IVisualElementRenderer)Activator.CreateInstance(type, activity);
                renderer.SetElement(element);
                renderers.Add(renderer);
                element.SizeChanged += (sender, e) => Place(renderer);
                // The renderer updates its native view on each change, which Android allows on the
                // main thread alone.
                element.PropertyChanged += (sender, e) =>
                {
                    if (!Looper.MainLooper.IsCurrentThread)
                    {
                        throw new InvalidOperationException("Only the original thread that created a view hierarchy can touch its views.");
                    }
                };
                Place(renderer);
            }
        }

        /// <summary>
        /// Gives the renderer its element's bounds on the screen, in pixels.
        /// </summary>
        void Place(IVisualElementRenderer renderer)
        {
            double density = activity.Resources.DisplayMetrics.Density, x = 0, y = 0;
            for (Element e = renderer.Element; e is VisualElement v; e = e.Parent)
            {
                x += v.X;
                y += v.Y;
            }
            renderer.View.Layout((int)(x * density), (int)(y * density), (int)((x + renderer.Element.Width) * density), (int)((y + renderer.Element.Height) * density));
        }

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);

        /// <summary>
        /// The animated flag is ignored and the page shows at once.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated)
        {
            Page below = TopPage;
            modalStack.Add(page);
            below.SendDisappearing();
            Show(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            Page page = modalStack[modalStack.Count - 1];
            modalStack.RemoveAt(modalStack.Count - 1);
            renderers.RemoveAll(r => r.Element == page || page.Descendants().Contains(r.Element));
            page.SendDisappearing();
            TopPage.SendAppearing();
            return Task.FromResult(page);
        }

        /// <summary>
        /// These throw NotSupportedException, where the Android platform of Xamarin.Forms throws
        /// InvalidOperationException and asks for a NavigationPage.
        /// </summary>
        public void InsertPageBefore(Page page, Page before) => throw new NotSupportedException();

        public Task<Page> PopAsync() => throw new NotSupportedException();

        public Task<Page> PopAsync(bool animated) => throw new NotSupportedException();

        public Task PopToRootAsync() => throw new NotSupportedException();

        public Task PopToRootAsync(bool animated) => throw new NotSupportedException();

        public Task PushAsync(Page page) => throw new NotSupportedException();

        public Task PushAsync(Page page, bool animated) => throw new NotSupportedException();

        public void RemovePage(Page page) => throw new NotSupportedException();
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;
        bool paused;

        public Platform Platform { get; private set; }

        /// <summary>
        /// Lays the main page out on the screen with its renderers, starts the app and shows the page.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            this.application = application;
            Platform = new Platform(this, application);
            Platform.Show(application.MainPage);
            // Start is sent as soon as the app is loaded, where Xamarin.Forms sends it from the
            // activity's own start step after OnCreate.
            application.SendStart();
            application.MainPage.SendAppearing();
        }

        public override void OnBackPressed()
        {
            if (Platform == null)
            {
                base.OnBackPressed();
                return;
            }
            Platform.Back();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (paused)
            {
                paused = false;
                application?.SendResume();
            }
        }

        /// <summary>
        /// Sends the app to sleep, which saves its properties.
        /// </summary>
        protected override void OnPause()
        {
            paused = true;
            application?.SendSleep();
            base.OnPause();
        }
    }
}
