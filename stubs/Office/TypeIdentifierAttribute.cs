// Stands in for nothing of Office: it keeps the first commit's interop declarations
// (WelleVo/src/Microsoft, compiled into this assembly) ordinary types. Their [TypeIdentifier]
// would make the C# compiler treat them as embedded NoPIA copies of a primary interop assembly that
// does not exist here, and hide them from the add-in. This source type wins over mscorlib's
// (warning CS0436) and its constructor signatures differ from the real attribute's, so the compiler
// no longer recognises the attribute. Mono has no type equivalence, so nothing at run time needs it.
namespace System.Runtime.InteropServices
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Struct)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute(int unused = 0) { }
        public TypeIdentifierAttribute(string scope, string identifier, int unused = 0) { }
    }
}
