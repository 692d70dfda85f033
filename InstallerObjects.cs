using System;
using System.Runtime.InteropServices;
using log4net;

/// <summary>
/// A worker thread object: +0 the vtable (entry 0 runs the worker), +8 the thread handle, +12 the
/// thread id, +16 the stop request.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] public struct CTThreadObject { }

/// <summary>A thread object (+0) with the URL (+56), the output path (+60), and at +96 the worker's
/// done flag, at +97 its success flag.</summary>
[StructLayout(LayoutKind.Sequential, Size = 100)] public struct CDownloadInstallerFromThread { }

/// <summary>A thread object (+0), a value at +104 that keeps the thread running on Stop, the process
/// executer at +112.</summary>
[StructLayout(LayoutKind.Sequential, Size = 156)] public struct CStartProcessFromThread { }

/// <summary>The stopped mark is at +40.</summary>
[StructLayout(LayoutKind.Sequential, Size = 44)] public struct CProcessExecuter { }

/// <summary>
/// The source string (+0), the expression (+32), the match results (+40), the syntax flags (+84)
/// and whether the expression compiled (+89).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 92)] public struct BoostRegEx { }

/// <summary>Whether the module is a DLL (+0) and its instance handle (+4).</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct PostDllMain { }

public struct PostRawDllMain { }

namespace BelsaTra.BaseServices.log4NetNativeWrapper
{
    /// <summary>A native log object: its implementation pointer at +0.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct Log { }
}

internal static class ManagedData
{
    internal static Logger g_localLogger = new Logger();

    internal sealed class Logger
    {
        private readonly ILog log = LogManager.GetLogger("Installer");

        internal void logError(string message) => log.Error(message);

        internal void logInfo(string message) => log.Info(message);
    }
}

internal unsafe partial class Module1
{
    // zlib's finish flush and end-of-stream status.
    internal static readonly int ZlibFinish = 4;
    internal static readonly int ZlibStreamEnd = 1;

    // Start-up state.
    internal static int azt, azn;
    internal static bool azp, azr, azv, azw, azy;
    internal static Progress azl, azo, azu, azx;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

    /// <summary>Creates the worker thread suspended; -1 when it cannot be created.</summary>
    internal static int CreateThread(CTThreadObject* a)
    {
        *(int*)((byte*)a + 16) = 0;
        int thread = CreateThread(null, 0u, &ThreadProc, a, 4u, (uint*)((byte*)a + 12));
        *(int*)((byte*)a + 8) = thread;
        return thread == 0 ? -1 : thread;
    }

    internal static void RequestStop(CTThreadObject* a) => *(int*)((byte*)a + 16) = 1;

    /// <summary>Resumes the thread; returns its suspend count before the call.</summary>
    internal static uint ResumeThread(CTThreadObject* a) => ResumeThread(*(int*)((byte*)a + 8));

    /// <summary>Whether the worker thread is live.</summary>
    internal static bool IsThreadAlive(CTThreadObject* a)
    {
        uint code;
        return *(int*)((byte*)a + 8) != 0 && GetExitCodeThread(*(int*)((byte*)a + 8), &code) != 0 && code == 259u;
    }

    private static uint ThreadProc(void* a) => (**(delegate*<CTThreadObject*, uint>**)a)((CTThreadObject*)a);

    // The download object's vtable: entry 0 is its worker.
    private static readonly IntPtr downloadInstallerVtable = Marshal.AllocHGlobal(IntPtr.Size);

    /// <summary>Constructs the download object: its vtable, no thread, empty strings and flags.</summary>
    internal static void ConstructDownloadInstallerFromThread(CDownloadInstallerFromThread* a)
    {
        byte* p = (byte*)a;
        *(delegate*<CTThreadObject*, uint>*)downloadInstallerVtable = &DownloadInstallerProc;
        *(IntPtr*)p = downloadInstallerVtable;
        *(int*)(p + 8) = *(int*)(p + 16) = *(int*)(p + 56) = *(int*)(p + 60) = 0;
        p[96] = p[97] = 0;
    }

    /// <summary>The download worker: fetches the URL into the output path.</summary>
    internal static uint DownloadInstallerProc(CTThreadObject* t)
    {
        byte* a = (byte*)t;
        try
        {
            using (var client = new System.Net.WebClient())
                client.DownloadFile(ATL.CStringSlot.Get(a + 56), ATL.CStringSlot.Get(a + 60));
            a[97] = 1;
        }
        catch (Exception e)
        {
            ManagedData.g_localLogger.logError("CDownloadInstallerFromThread download failed: " + e.Message);
        }
        a[96] = 1;
        return 0u;
    }

    internal static void IceNormalizePath(ATL.CString* path) =>
        ATL.CStringSlot.Set(path, System.IO.Path.GetFullPath(ATL.CStringSlot.Get(path)));

    /// <summary>Keeps the source string.</summary>
    internal static void SetSource(BoostRegEx* a, std.WideStringValue* csSource)
    {
        std.WideStringIterator text;
        Module1.Begin(csSource, &text);
        Module1.AssignWideString((std.WideStringValue*)a, *(char**)&text, *(uint*)((byte*)csSource + 16));
    }

    /// <summary>Searches the source string for the expression.</summary>
    internal static bool Search(BoostRegEx* a)
    {
        std.WideStringIterator first, last;
        Module1.Begin((std.WideStringValue*)a, &first);
        Module1.End((std.WideStringValue*)a, &last);
        return Module1.RegexSearch(*(std.WideStringConstIterator*)&first, *(std.WideStringConstIterator*)&last, (boost.MatchResults*)((byte*)a + 40), (boost.BasicRegex*)((byte*)a + 32), boost.regex_constants._match_flags.match_default);
    }

    /// <summary>Destroys the module's logger at exit.</summary>
    internal static void DestroyLogger() => ManagedData.g_localLogger = null;
}
