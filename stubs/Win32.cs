// Stand-in for the Windows calls the installer module makes: kernel32 threads (CreateThread,
// ResumeThread, GetExitCodeThread) and Sleep, advapi32's RegSetValueExW with ATL's CRegKey (the key
// handle at +0) keeping the values it writes, and msi's MsiCloseHandle keeping the handles it
// closed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct PMSIHANDLE { }
public struct MSIUIHANDLERINFO { }

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct CRegKey { }
}

internal unsafe partial class Module1
{
    private sealed class ThreadEntry
    {
        internal Thread Thread;
        internal uint Suspended;
        internal volatile uint ExitCode = 259u;
    }

    private static readonly List<ThreadEntry> threads = new List<ThreadEntry>();

    /// <summary>Values written, by key handle and value name: type and bytes.</summary>
    internal static readonly Dictionary<(int, string), (uint, byte[])> RegistryValues = new Dictionary<(int, string), (uint, byte[])>();

    internal static readonly List<uint> ClosedMsiHandles = new List<uint>();

    internal static void Sleep(uint milliseconds) => Thread.Sleep((int)milliseconds);

    /// <summary>Thread handles are 1-based indexes; flag 4 creates the thread suspended.</summary>
    internal static int CreateThread(void* attributes, uint stackSize, delegate*<void*, uint> start, void* parameter, uint flags, uint* threadId)
    {
        var entry = new ThreadEntry { Suspended = (flags & 4u) != 0 ? 1u : 0u };
        IntPtr function = (IntPtr)(void*)start, argument = (IntPtr)parameter;
        entry.Thread = new Thread(() => entry.ExitCode = ((delegate*<void*, uint>)(void*)function)((void*)argument));
        int handle;
        lock (threads)
        {
            threads.Add(entry);
            handle = threads.Count;
        }
        if (threadId != null) *threadId = (uint)entry.Thread.ManagedThreadId;
        if (entry.Suspended == 0u) entry.Thread.Start();
        return handle;
    }

    private static ThreadEntry FindThread(int handle)
    {
        lock (threads) return handle > 0 && handle <= threads.Count ? threads[handle - 1] : null;
    }

    internal static uint ResumeThread(int handle)
    {
        ThreadEntry entry = FindThread(handle);
        if (entry == null) return uint.MaxValue;
        lock (entry)
        {
            uint previous = entry.Suspended;
            if (previous != 0u && --entry.Suspended == 0u) entry.Thread.Start();
            return previous;
        }
    }

    /// <summary>259 (still active) until the thread's routine has returned.</summary>
    internal static int GetExitCodeThread(int handle, uint* exitCode)
    {
        ThreadEntry entry = FindThread(handle);
        if (entry == null) return 0;
        *exitCode = entry.ExitCode;
        return 1;
    }

    internal static int RegSetValueExW(int key, char* valueName, uint reserved, uint type, byte* data, uint size)
    {
        var value = new byte[size];
        Marshal.Copy((IntPtr)data, value, 0, (int)size);
        lock (RegistryValues) RegistryValues[(key, new string(valueName))] = (type, value);
        return 0;
    }

    internal static uint MsiCloseHandle(uint handle)
    {
        lock (ClosedMsiHandles) ClosedMsiHandles.Add(handle);
        return 0u;
    }
}
