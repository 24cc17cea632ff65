// Part of the build of the ANPR engine's interop types (ElnoNo/src/DTKANPRLib) as an assembly of
// their own. The file there carries the marks of interop types embedded into one program; compilers
// hide such types from every other assembly. Inside namespace DTKANPRLib this attribute is found before
// System.Runtime.InteropServices.TypeIdentifierAttribute, so the types build as ordinary ones that
// ElnoNo and the engine stand-in both use (Mono has no type equivalence between embedded copies).
namespace DTKANPRLib
{
    class TypeIdentifierAttribute : System.Attribute
    {
        public TypeIdentifierAttribute(string scope, string identifier)
        {
        }
    }
}
