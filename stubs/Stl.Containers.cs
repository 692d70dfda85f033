// Stand-ins for the outside native types the capture core uses: the C++ library's strings,
// vectors and their parts, boost's shared pointers, ATL's format-string base, the C++/CLI
// placement tag, the host's interfaces the core holds (ITormeraManager, the hook engine, the URL
// ignore list, ...), and the C runtime's invalid-parameter and bad-length failures.
using System;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>A basic_string: 16-byte buffer (inline characters or heap pointer), length at 16, capacity at 20.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct WideStringValue { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct NarrowStringValue { }
    public struct WideString { [StructLayout(LayoutKind.Sequential, Size = 16)] public struct _Bxty { } }
    public struct NarrowString { [StructLayout(LayoutKind.Sequential, Size = 16)] public struct _Bxty { } }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct Container { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ContainerBase { }
    /// <summary>Vectors: first, last and end of storage, 4 bytes each.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct HandleVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct HandleVectorValue { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct HandlePair { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ff { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct gn { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct gk { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] public struct HandleAllocator { }
}

namespace boost
{
    /// <summary>Shared pointers: the object pointer, then the counter 4 bytes in.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct FileSharedPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct WideFileSharedPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct ImageSharedPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct TimerSharedPtr { }
}

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct FormatStringBase { }
}

namespace ClrPlacement
{
    public struct __clr_placement_new_t { }
}

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ITormeraManager { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct IHsdDefaultPlaybackDeviceReseter { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct IDomainRecognizerNative { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct INetSnifferUrlIgnoreList { }
[StructLayout(LayoutKind.Sequential, Size = 48)] public struct IHookEngine { }

internal unsafe partial class Module1
{
    /// <summary>The format string's base is a CString: destroying it releases the string.</summary>
    internal static void DestroyFormatStringBase(ATL.FormatStringBase* p) => DestroyCString((ATL.CString*)p);

    internal static void _invalid_parameter_noinfo_noreturn() => throw new ArgumentException("invalid parameter");

    internal static void ThrowBadArrayNewLength() => throw new OutOfMemoryException("bad array new length");

    internal static void bhi(std.ff* p) { }
}
