// Stand-in for Boo's runtime (Boo.Lang.Runtime), which NuGet does not serve: only the string
// addition that the converted scripts call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
    }
}
