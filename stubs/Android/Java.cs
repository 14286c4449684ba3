// Stand-in for the Java bridge of Xamarin.Android (Java.Lang): the base of every Android object,
// and the class handle of a .NET type.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class Class : Object
    {
        public static Class FromType(Type type) => new Class();
    }
}
