// Stand-in for Android.Content and Android.Content.PM: the app's context with its package, resources
// and system services, intents, broadcast receivers, and the package manager.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;
using Android.Media;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string AudioService = "audio";
        public const string MediaRouterService = "media_router";
        public const string NotificationService = "notification";

        readonly Dictionary<string, Java.Lang.Object> services;

        protected Context()
        {
        }

        /// <summary>
        /// The application's context on this phone, made from its manifest and its Resource class.
        /// </summary>
        public Context(string packageName, string versionName, Type resourceClass)
        {
            PackageName = packageName;
            PackageManager = new PackageManager(packageName, versionName);
            Resources = new Resources(resourceClass);
            services = new Dictionary<string, Java.Lang.Object>
            {
                [AudioService] = new AudioManager(),
                [MediaRouterService] = new MediaRouter(),
                [NotificationService] = new Android.App.NotificationManager(),
            };
        }

        public virtual Context ApplicationContext => this;

        public virtual string PackageName { get; }

        public virtual PackageManager PackageManager { get; }

        public virtual Resources Resources { get; }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return services.TryGetValue(name, out Java.Lang.Object service) ? service : null;
        }
    }

    /// <summary>
    /// A context that hands every request on to the application context that it wraps.
    /// </summary>
    public class ContextWrapper : Context
    {
        Context baseContext;

        public void AttachBaseContext(Context context)
        {
            baseContext = context;
        }

        public override Context ApplicationContext => baseContext.ApplicationContext;

        public override string PackageName => baseContext.PackageName;

        public override PackageManager PackageManager => baseContext.PackageManager;

        public override Resources Resources => baseContext.Resources;

        public override Java.Lang.Object GetSystemService(string name) => baseContext.GetSystemService(name);
    }

    public class Intent : Java.Lang.Object
    {
        public Intent(Context context, Type type)
        {
            Component = type;
        }

        /// <summary>
        /// The class that the intent is addressed to.
        /// </summary>
        public Type Component { get; }

        public string Action { get; private set; }

        public Bundle Extras { get; private set; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            Extras = extras;
            return this;
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    public enum LaunchMode
    {
        SingleTop = 1,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        readonly PackageInfo installed;

        internal PackageManager(string packageName, string versionName)
        {
            installed = new PackageInfo { PackageName = packageName, VersionName = versionName };
        }

        /// <summary>
        /// Only this app is installed on the phone; asking for another package throws, as Android's
        /// NameNotFoundException does.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            if (packageName != installed.PackageName)
            {
                throw new InvalidOperationException($"package {packageName} not found");
            }
            return installed;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        readonly Type drawableClass;

        public Resources(Type resourceClass)
        {
            drawableClass = resourceClass?.GetNestedType("Drawable");
        }

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        /// <summary>
        /// Finds a drawable by its id in the app's Resource.Drawable class.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            foreach (var field in drawableClass?.GetFields() ?? new System.Reflection.FieldInfo[0])
            {
                if ((int)field.GetValue(null) == id)
                {
                    return new Android.Graphics.Drawables.Drawable(field.Name);
                }
            }
            throw new NotFoundException($"Resource ID #0x{id:x}");
        }

        /// <summary>
        /// The id of a drawable by its name, or 0 when the app has none of that name.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var field = defType == "drawable" ? drawableClass?.GetField(name) : null;
            return field == null ? 0 : (int)field.GetValue(null);
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
