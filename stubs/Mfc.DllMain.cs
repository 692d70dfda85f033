// Stand-in for MFC's DLL-main helpers: the module state tells whether the module is a DLL and its
// instance handle; the internal and raw DLL mains attach (reason 1) and detach (reason 0) the module,
// counted per DLL main.
using System.Runtime.InteropServices;

internal static class AfxModuleState
{
    internal static bool IsDll;
    internal static int Attached, RawAttached;
}

internal unsafe partial class Module1
{
    internal static int AfxIsModuleDll() => AfxModuleState.IsDll ? 1 : 0;

    internal static HINSTANCE__* AfxGetInstanceHandleHelper() => (HINSTANCE__*)Marshal.GetHINSTANCE(typeof(Module1).Module);

    internal static int InternalDllMain(HINSTANCE__* instance, uint reason, int reserved)
    {
        AfxModuleState.Attached += reason == 1u ? 1 : reason == 0u ? -1 : 0;
        return 1;
    }

    internal static int RawDllMain(int instance, uint reason, int reserved)
    {
        AfxModuleState.RawAttached += reason == 1u ? 1 : reason == 0u ? -1 : 0;
        return 1;
    }
}
