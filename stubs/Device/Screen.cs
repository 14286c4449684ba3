// The phone's screen and state as text: the page on top with its labels, sliders, knob, images,
// buttons and open alert, then the stream volumes, the audio effects, the ringtone and the
// posted notifications.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Media.Audiofx;
using BBoost.MyControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Phone
{
    public class Screen
    {
        readonly FormsAppCompatActivity activity;

        public Screen(FormsAppCompatActivity activity)
        {
            this.activity = activity;
        }

        /// <summary>
        /// The element and its logical children, depth first, in the order they are laid out.
        /// </summary>
        public static IEnumerable<Element> Tree(Element element)
        {
            yield return element;
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                foreach (Element e in Tree(child))
                {
                    yield return e;
                }
            }
        }

        /// <summary>
        /// Prints the phone's screen as text rather than drawing it. The top page's tree is listed
        /// element by element, and only the knob shows a size, in pixels: its width and height
        /// times the display density.
        /// </summary>
        public string Print()
        {
            var text = new StringBuilder();
            Page page = activity.Platform?.TopPage;
            text.AppendLine(page == null ? "screen: splash" : $"screen: {page.GetType().Name}");
            if (page != null)
            {
                Dictionary<Element, string> names = Names(page);
                foreach (Element element in Tree(page))
                {
                    string name = names.TryGetValue(element, out string n) ? n + " " : string.Empty;
                    string state = element is VisualElement v ? (v.IsEnabled ? string.Empty : " disabled") + (v.Opacity < 1 ? $" dimmed {v.Opacity:0.##}" : string.Empty) : string.Empty;
                    switch (element)
                    {
                        case Label label:
                            text.AppendLine($"  label {name}\"{label.Text?.Replace("\n", "\\n")}\"");
                            break;
                        case Slider slider:
                            var skin = activity.Platform.Renderers.FirstOrDefault(r => r.Element == slider) as SliderRenderer;
                            string look = skin == null ? string.Empty : $" track {skin.Control.ProgressDrawable?.Name ?? "none"} thumb {skin.Control.Thumb?.Name ?? "none"}";
                            text.AppendLine($"  slider {name}{slider.Value.ToString("0.###", CultureInfo.InvariantCulture)}{look}{state}");
                            break;
                        case CircleButton knob:
                            double rotation = knob.FindByName<Image>("imgBtn").Rotation, density = activity.Resources.DisplayMetrics.Density;
                            text.AppendLine($"  knob {name}percent {knob.Percent.ToString("0.###", CultureInfo.InvariantCulture)} rotation {rotation.ToString("0.#", CultureInfo.InvariantCulture)} ({(int)(knob.Width * density)}x{(int)(knob.Height * density)} px){state}");
                            break;
                        case Image image:
                            text.AppendLine($"  image {name}{Load(image.Source)}{state}");
                            break;
                        case FFImageLoading.Forms.CachedImage image:
                            text.AppendLine($"  image {name}{Load(image.Source)}{state}");
                            break;
                        case Button button:
                            text.AppendLine($"  button {name}\"{button.Text}\"{state}");
                            break;
                    }
                }
            }
            var alert = activity.Platform?.OpenAlert;
            if (alert != null)
            {
                text.AppendLine($"  alert \"{alert.Title}\": \"{alert.Message}\" [{alert.Accept}] [{alert.Cancel}]");
            }

            text.AppendLine("device:");
            var audio = (AudioManager)activity.GetSystemService(Context.AudioService);
            text.AppendLine("  volume " + string.Join(", ", new[] { Stream.Music, Stream.Ring, Stream.Alarm }.Select(s => $"{s} {audio.GetStreamVolume(s)}/{audio.GetStreamMaxVolume(s)}")));
            foreach (var engine in AudioEffect.Engines)
            {
                text.AppendLine($"  {engine.Key.Item1.Name}: " + string.Join(", ", engine.Value.Select(s => $"{s.Key} {(s.Value is short[] levels ? string.Join(" ", levels) : s.Value)}")));
            }
            foreach (Ringtone ringtone in Ringtone.Playing)
            {
                text.AppendLine($"  ringtone playing {ringtone.Uri}");
            }
            var notifications = (NotificationManager)activity.GetSystemService(Context.NotificationService);
            foreach (var notification in notifications.Posted)
            {
                text.Append($"  notification {notification.Key} \"{notification.Value.ContentTitle}\"");
                text.AppendLine(string.Concat(notification.Value.Actions.Select(a => $" [{a.Title}]")));
            }
            return text.ToString().TrimEnd();
        }

        /// <summary>
        /// The x:Name of each named element: the fields that XAML made in the page and its views.
        /// </summary>
        static Dictionary<Element, string> Names(Page page)
        {
            var names = new Dictionary<Element, string>();
            foreach (Element owner in Tree(page))
            {
                foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(owner) is Element named && !names.ContainsKey(named))
                    {
                        names[named] = field.Name;
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Where an image comes from and whether it loaded: a file from the app's drawables, a
        /// stream from its embedded resources.
        /// </summary>
        string Load(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return $"{file.File} " + (ResourceManager.GetDrawable(activity, file.File) != null ? "loaded" : "missing");
                case StreamImageSource stream:
                    using (System.IO.Stream data = stream.Stream(System.Threading.CancellationToken.None).Result)
                    {
                        return "stream " + (data != null && data.Length > 0 ? "loaded" : "missing");
                    }
                default:
                    return "none";
            }
        }
    }
}
