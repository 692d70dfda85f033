// Stand-in for the C runtime's exit and exception support (the managed exit callbacks that
// _atexit_m registers, _cexit, terminate, the current exception slots) and the C++/CLI module
// start-up types (ModuleLoadException, ModuleUninitializer, LanguageSupport, Progress, the native
// start-up state). terminate ends the current call with an exception instead of the process.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

[StructLayout(LayoutKind.Sequential, Size = 16)] public struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct EHExceptionRecord { }

/// <summary>The start-up error message (a handle slot to a string) at +0.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct LanguageSupport { }

/// <summary>A handle slot to a string.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct MessageHandle { }

internal enum Progress { NotStarted, Started, Finished }

internal enum __scrt_native_startup_state { uninitialized, initializing, initialized }

internal class ModuleLoadException : Exception
{
    internal ModuleLoadException(string message) : base(message) { }

    internal ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
}

internal sealed class ModuleLoadExceptionHandlerException : ModuleLoadException
{
    internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
        : base(message, innerException) => NestedException = nestedException;

    internal Exception NestedException { get; }
}

/// <summary>Runs the added handlers, last first, when the domain unloads or the process exits.</summary>
internal sealed class ModuleUninitializer
{
    internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

    private readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

    private ModuleUninitializer()
    {
        AppDomain.CurrentDomain.DomainUnload += SingletonDomainUnload;
        AppDomain.CurrentDomain.ProcessExit += SingletonDomainUnload;
    }

    internal void AddHandler(EventHandler handler)
    {
        lock (handlers) handlers.Push(handler);
    }

    internal void SingletonDomainUnload(object source, EventArgs arguments)
    {
        lock (handlers)
            while (handlers.Count != 0) handlers.Pop()(source, arguments);
    }
}

internal unsafe partial class Module1
{
    private static readonly List<IntPtr> exitCallbacks = new List<IntPtr>();

    /// <summary>How often the C runtime's exit processing ran.</summary>
    internal static int CExitCount;

    [ThreadStatic] private static void** currentException;

    internal static int _atexit_m(delegate*<void> function)
    {
        lock (exitCallbacks) exitCallbacks.Add((IntPtr)(void*)function);
        return 0;
    }

    /// <summary>Runs the registered exit callbacks, last first, once.</summary>
    internal static void _exit_callback()
    {
        IntPtr[] functions;
        lock (exitCallbacks)
        {
            functions = exitCallbacks.ToArray();
            exitCallbacks.Clear();
        }
        for (int i = functions.Length - 1; i >= 0; i--) ((delegate*<void>)(void*)functions[i])();
    }

    // One domain: the application's exit callbacks are the module's.
    internal static void _app_exit_callback() => _exit_callback();

    internal static void _cexit() => Interlocked.Increment(ref CExitCount);

    internal static void terminate() => throw new InvalidOperationException("terminate");

    private static void** ExceptionSlots()
    {
        if (currentException == null)
        {
            currentException = (void**)Marshal.AllocHGlobal(2 * sizeof(void*));
            currentException[0] = currentException[1] = null;
        }
        return currentException;
    }

    internal static void** __current_exception() => ExceptionSlots();

    internal static void** __current_exception_context() => ExceptionSlots() + 1;

    // The module has per-process and native initialisers.
    internal static bool HasPerProcessInitializers() => true;

    internal static bool HasNativeInitializers() => true;

    /// <summary>Initialises the default domain: a call into it that does nothing.</summary>
    internal static void CallInDefaultDomain() => DoNothing(null);

    /// <summary>Sets the string in a handle slot.</summary>
    internal static void SetStartupMessage(MessageHandle* slot, string message) => SetSlotTarget(slot, message);

    /// <summary>Domain unload: the exit callbacks run once.</summary>
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        if (Interlocked.Exchange(ref azn, 1) == 0)
        {
            RunAppExitCallbacks();
            UninitializeDefaultDomain(null);
        }
    }
}
