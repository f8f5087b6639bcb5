// Replacement for the Boo and UnityScript runtime helpers the converted scripts call (string concatenation, length).
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}

namespace Boo.Lang.Runtime.DynamicDispatching
{
    public delegate object Dispatcher(object target, object[] args);
}

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(System.Array array) => array.Length;
        public static int get_length(string s) => s.Length;
    }
}
