// Stand-in for the Boo and UnityScript runtimes that the scripts name: RuntimeServices joins text,
// and UnityScript.Lang is only a namespace for their using lines; nothing in it is called.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition (string lhs, object rhs) => lhs + rhs;
    }
}

namespace UnityScript.Lang
{
    static class Namespace { }
}
