// Stand-in for the boost iostreams pieces the installer module uses: device references (a stream or
// stream buffer pointer at +0), a string source, the buffer release, and zlib_base handing on to
// the machine's zlib (libz.so.1); the module only inflates with it.
using System;
using System.Runtime.InteropServices;

namespace boost
{
    /// <summary>A reference to a basic_iostream (pointer at +0).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct IOStreamReference { }
    /// <summary>A shared pointer: the object (a std.StreamHolder) at +0.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct StreamHolderSharedPtr { }
    /// <summary>A reference to a stream buffer (pointer at +0).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct StreamBufferReference { }
}

namespace boost.iostreams
{
    /// <summary>A reference to a stream buffer (pointer at +0).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct StreamBufferDevice { }
    /// <summary>A device holding a boost.StreamHolderSharedPtr* at +0.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct StreamHolderDevice { }
    /// <summary>A device holding a detail.lm* at +0.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct IOStreamDevice { }
}

namespace boost.iostreams.detail
{
    /// <summary>A string source: the string at +4, the read position at +32.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)] public struct StringSource { }
    /// <summary>A buffer: its block at +0 and size at +4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct Buffer { }
    /// <summary>A basic_iostream (std.IOStream layout).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct IOStreamWrapper { }
    /// <summary>A wrapper of a boost.StreamBufferReference.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct StreamBufferWrapper { }
    /// <summary>A zlib filter: the zlib_base at +0, its end-of-stream flag at +24.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)] public struct ZlibDecompressor { }
    /// <summary>The z_stream pointer at +0 (made on first use).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct zlib_base { }
}

internal unsafe partial class Module1
{
    internal static void* GetIOStream(boost.IOStreamReference* t) => *(void**)t;

    internal static std.StreamHolder* GetStreamHolder(boost.StreamHolderSharedPtr* t) => *(std.StreamHolder**)t;

    internal static long Write(boost.StreamBufferReference* t, sbyte* s, long n) => StreamPut(GetStreamBuffer(t), s, n);

    /// <summary>Closing a stream buffer reference syncs the buffer.</summary>
    internal static void Close(boost.StreamBufferReference* t) => Sync(GetStreamBuffer(t));

    internal static void Close(boost.iostreams.StreamBufferDevice* t) => Sync(*(std.StreamBuffer**)t);

    /// <summary>Releases a buffer's block.</summary>
    internal static void FreeBufferBlock(int buffer, int size) => delete((void*)buffer, (uint)size);

    /// <summary>Gets the next character of the string source; -1 at its end.</summary>
    internal static int NextChar(boost.iostreams.detail.StringSource* t)
    {
        byte* s = (byte*)t + 4;
        long position = *(long*)((byte*)t + 32);
        if (position >= *(uint*)(s + 16)) return -1;
        *(long*)((byte*)t + 32) = position + 1L;
        return (16u <= *(uint*)(s + 20) ? *(byte**)s : s)[position];
    }

    [DllImport("libz.so.1")] private static extern int inflateInit_(void* stream, string version, int size);
    [DllImport("libz.so.1")] private static extern int inflate(void* stream, int flush);
    [DllImport("libz.so.1")] private static extern int inflateReset(void* stream);
    [DllImport("libz.so.1")] private static extern int inflateEnd(void* stream);

    // z_stream (LP64): next_in +0, avail_in +8, next_out +24, avail_out +32; 112 bytes.
    private static byte* ZStream(boost.iostreams.detail.zlib_base* z)
    {
        if (*(byte**)z == null)
        {
            byte* stream = (byte*)Marshal.AllocHGlobal(112);
            for (int i = 0; i < 112; i++) stream[i] = 0;
            CheckZlibStatus(inflateInit_(stream, "1", 112));
            *(byte**)z = stream;
        }
        return *(byte**)z;
    }

    internal static void PrepareZlibBuffers(boost.iostreams.detail.zlib_base* z, sbyte** begin_in, sbyte* end_in, sbyte** begin_out, sbyte* end_out)
    {
        byte* stream = ZStream(z);
        *(sbyte**)stream = *begin_in;
        *(uint*)(stream + 8) = (uint)(end_in - *begin_in);
        *(sbyte**)(stream + 24) = *begin_out;
        *(uint*)(stream + 32) = (uint)(end_out - *begin_out);
    }

    internal static int Inflate(boost.iostreams.detail.zlib_base* z, int flush) => inflate(ZStream(z), flush);

    internal static void UpdateZlibBuffers(boost.iostreams.detail.zlib_base* z, sbyte** begin_in, sbyte** begin_out, bool compress)
    {
        byte* stream = ZStream(z);
        *begin_in = *(sbyte**)stream;
        *begin_out = *(sbyte**)(stream + 24);
    }

    /// <summary>zlib's status check: OK, end of stream and a buffer short of input or room (-5) pass.</summary>
    internal static void CheckZlibStatus(int status)
    {
        if (status != 0 && status != 1 && status != -5) throw new System.IO.IOException("zlib error " + status);
    }

    internal static void ResetZlib(boost.iostreams.detail.zlib_base* z, bool compress, bool realloc) =>
        CheckZlibStatus(realloc ? inflateReset(ZStream(z)) : inflateEnd(ZStream(z)));
}
