// Stand-in for the Java types Xamarin.Android binds that the app uses: java.lang.String and the exception
// roots, java.util.Locale, java.io.File, and Xamarin's implicit conversion of a .NET string to Java.Lang.Object.
using System.Globalization;

namespace Java.Lang
{
    public partial class Object
    {
        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }

    public sealed class String : Object
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }
}

namespace Java.Util
{
    public class Locale : Lang.Object
    {
        public Locale(string language) { Language = language; }
        public string Language { get; }
        /// <summary>The locale of the machine's current culture.</summary>
        public static Locale Default => new Locale(CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
        public override string ToString() => Language;
    }
}

namespace Java.IO
{
    public class File : Lang.Object
    {
        public File(string path) { Path = path; }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
    }
}
