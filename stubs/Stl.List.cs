// Stand-in for the C++ standard library and boost types the post-processing items use: a list of
// strings (std.bc, its 12-byte node std.bj with the string at +8, its allocator std.bi), a boost
// shared pointer (boost.nu: object at +0, shared count at +4), a shared count body
// (boost.detail.nv) and type_info, as native layouts; crd empties and frees a list.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct type_info { }

namespace std
{
    /// <summary>A list: head node at +4, size at +8; nodes link by 4-byte pointers (next +0, prev +4).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct bc { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] public struct bi { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct bj { }
}

namespace boost
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct nu { }
}

namespace boost.detail
{
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct nv { }
}

internal unsafe partial class Module1
{
    /// <summary>Frees every node, then the head node, leaving the list without one.</summary>
    internal static void crd(std.bc* p)
    {
        std.bj* head = (std.bj*)*(int*)((nint)p + 4L);
        if (head == null) return;
        for (std.bj* node = (std.bj*)*(int*)head; node != head;)
        {
            std.bj* next = (std.bj*)*(int*)node;
            crg((std.bi*)p, node);
            node = next;
        }
        blz(head, 12u);
        *(int*)((nint)p + 4L) = 0;
        *(int*)((nint)p + 8L) = 0;
    }
}
