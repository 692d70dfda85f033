// Stand-in for the STL types the installer module uses: strings (16-byte buffer or heap pointer,
// size at +16, capacity at +20), iterators, allocators, tree and vector shells, and the stream
// objects: a stream buffer over a System.IO.Stream and an iostream reading and writing through it.
using System;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>basic_streambuf&lt;char&gt;: a 4-byte slot at +0 holding a handle to its System.IO.Stream.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct StreamBuffer { }
    /// <summary>basic_iostream&lt;char&gt;: its stream buffer at +0, the state at +56 (end 1, fail 2, bad 4).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct IOStream { }
    /// <summary>An object holding a basic_iostream at +24.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 84)] public struct StreamHolder { }
    /// <summary>String iterators: a character pointer.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct WideStringConstIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct WideStringIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct WideCharVectorIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct TreeIterator { }
    public struct ev { }
    public struct WideCharAllocator { }
    public struct SubMatchAllocator { }
    public struct RecursionInfoAllocator { }
    public struct TreeNodeAllocator { }
    public struct _Container_base0 { }
    public struct SubMatchVector { }
    public struct RecursionInfoVector { }
    public struct WideCharVector { }
    public struct TreeContainer { }
    public struct Tree { }
    public struct TreeValue { }
    public struct TreeNode { }
    public struct TreeHeadHolder { }
    public struct TreeNodeHolder { }
}

internal unsafe partial class Module1
{
    private static System.IO.Stream BufferStream(std.StreamBuffer* buffer) => (System.IO.Stream)SlotTarget(buffer);

    /// <summary>Puts characters until the stream buffer takes no more; returns how many it took.</summary>
    internal static long StreamPut(std.StreamBuffer* buffer, sbyte* s, long n)
    {
        System.IO.Stream stream = BufferStream(buffer);
        long count = 0L;
        try
        {
            for (; count < n; count++) stream.WriteByte((byte)s[count]);
        }
        catch (NotSupportedException)
        {
        }
        return count;
    }

    /// <summary>Stream buffer sync.</summary>
    internal static int Sync(std.StreamBuffer* buffer)
    {
        BufferStream(buffer).Flush();
        return 0;
    }

    /// <summary>Reads up to n characters; a short read sets the end and fail bits.</summary>
    internal static long Read(std.IOStream* t, sbyte* s, long n)
    {
        var data = new byte[n];
        int count = BufferStream(*(std.StreamBuffer**)t).Read(data, 0, (int)n);
        Marshal.Copy(data, 0, (IntPtr)s, count);
        if (count < n) *(int*)((byte*)t + 56) |= 3;
        return count;
    }

    /// <summary>Writes n characters; a short write sets the bad bit, and a failed stream gives -1.</summary>
    internal static long Write(std.IOStream* t, sbyte* s, long n)
    {
        if ((*(int*)((byte*)t + 56) & 6) != 0) return -1L;
        long count = StreamPut(*(std.StreamBuffer**)t, s, n);
        if (count < n) *(int*)((byte*)t + 56) |= 4;
        return count;
    }

    /// <summary>Stores n characters of the given width in a string, on the heap when they do not fit inline.</summary>
    private static void StringStore(byte* s, byte* text, uint n, uint width)
    {
        uint capacity = *(uint*)(s + 20), inline = 16u / width;
        byte* data = capacity >= inline ? *(byte**)s : s;
        if (n > (capacity >= inline ? capacity : inline - 1u))
        {
            byte* heap = (byte*)@new((n + 1u) * width);
            if (capacity >= inline) delete(data, (capacity + 1u) * width);
            *(byte**)s = data = heap;
            *(uint*)(s + 20) = n;
        }
        memmove(data, text, n * width);
        for (uint i = 0; i < width; i++) data[n * width + i] = 0;
        *(uint*)(s + 16) = n;
    }

    /// <summary>Wide string assign.</summary>
    internal static void AssignWideString(std.WideStringValue* a, char* _Ptr, uint _Count) => StringStore((byte*)a, (byte*)_Ptr, _Count, 2u);

    /// <summary>String replace: _N0 characters at _Off give way to _Count characters.</summary>
    internal static void Replace(std.NarrowStringValue* a, uint _Off, uint _N0, sbyte* _Ptr, uint _Count)
    {
        uint size = *(uint*)((byte*)a + 16);
        byte* data = 16u <= *(uint*)((byte*)a + 20) ? *(byte**)a : (byte*)a;
        _N0 = Math.Min(_N0, size - _Off);
        byte[] text = new byte[size - _N0 + _Count];
        Marshal.Copy((IntPtr)data, text, 0, (int)_Off);
        Marshal.Copy((IntPtr)_Ptr, text, (int)_Off, (int)_Count);
        Marshal.Copy((IntPtr)(data + _Off + _N0), text, (int)(_Off + _Count), (int)(size - _Off - _N0));
        fixed (byte* p = text) StringStore((byte*)a, p, (uint)text.Length, 1u);
    }

    /// <summary>Finds a character from an offset; npos when absent.</summary>
    internal static uint FindChar(char* _First, uint _Size, uint _Off, char _Ch)
    {
        for (uint i = _Off; i < _Size; i++)
            if (_First[i] == _Ch) return i;
        return uint.MaxValue;
    }

    /// <summary>Tree destructor: erases the nodes and frees the head.</summary>
    internal static void TidyTree(std.TreeValue* a, std.TreeNodeAllocator* _Al)
    {
        std.TreeNode* head = *(std.TreeNode**)a;
        EraseTree(a, _Al, *(std.TreeNode**)((byte*)head + 4));
        delete(head, 64u);
    }
}
