// Stand-in for the C++ standard library and boost types the post-processing items use: a list of
// strings (std.StringList, its 12-byte node std.StringListNode with the string at +8, its allocator
// std.StringListAllocator), a boost shared pointer (boost.SharedPtr: object at +0, shared count at
// +4), a shared count body (boost.detail.SharedCountBody) and type_info, as native layouts;
// TidyStringList empties and frees a list.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct type_info { }

namespace std
{
    /// <summary>A list: head node at +4, size at +8; nodes link by 4-byte pointers (next +0, prev +4).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct StringList { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] public struct StringListAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct StringListNode { }
}

namespace boost
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct SharedPtr { }
}

namespace boost.detail
{
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct SharedCountBody { }
}

internal unsafe partial class Module1
{
    /// <summary>Frees every node, then the head node, leaving the list without one.</summary>
    internal static void TidyStringList(std.StringList* p)
    {
        std.StringListNode* head = (std.StringListNode*)*(int*)((nint)p + 4L);
        if (head == null) return;
        for (std.StringListNode* node = (std.StringListNode*)*(int*)head; node != head;)
        {
            std.StringListNode* next = (std.StringListNode*)*(int*)node;
            FreeStringListNode((std.StringListAllocator*)p, node);
            node = next;
        }
        delete(head, 12u);
        *(int*)((nint)p + 4L) = 0;
        *(int*)((nint)p + 8L) = 0;
    }
}
