/*
 * Holds a static initializer whose body is empty and which is marked never to be inlined.
 */
namespace Startup
{
    internal class ModuleInitializer
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
    }
}
