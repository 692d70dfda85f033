// Stand-in for ATL's CString: the string object is one 4-byte slot that holds a pinned GCHandle
// to a System.String (0 while empty); its text is the pinned string's characters. The parts name
// the type ATL.at (001), ATL.aa and ATL.ac (003), ATL.av and ATL.bg (004).
using System;
using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct at { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct aa { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ac { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct av { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct bg { }

    internal static unsafe class CStringSlot
    {
        private static readonly GCHandle empty = GCHandle.Alloc(string.Empty, GCHandleType.Pinned);

        private static GCHandle Handle(void* slot) =>
            *(int*)slot == 0 ? empty : GCHandle.FromIntPtr(new IntPtr(*(int*)slot));

        public static string Get(void* slot) => (string)Handle(slot).Target;

        public static char* Text(void* slot) => (char*)Handle(slot).AddrOfPinnedObject();

        public static void Set(void* slot, string text)
        {
            Free(slot);
            if (!string.IsNullOrEmpty(text))
                *(int*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(text, GCHandleType.Pinned)).ToInt32();
        }

        public static void Free(void* slot)
        {
            if (*(int*)slot != 0)
                GCHandle.FromIntPtr(new IntPtr(*(int*)slot)).Free();
            *(int*)slot = 0;
        }
    }
}

internal unsafe partial class Module1
{
    // Assign: the target gets its own handle to the source's text.
    internal static void cox(ATL.at* target, ATL.at* source) => ATL.CStringSlot.Set(target, ATL.CStringSlot.Get(source));

    internal static void dkd(ATL.av* target, ATL.av* source) => cox((ATL.at*)target, (ATL.at*)source);

    // Text: the address of the string's characters, valid while the string is held.
    internal static char* cgx(ATL.ac* s) => ATL.CStringSlot.Text(s);

    internal static char* dkp(ATL.bg* s) => cgx((ATL.ac*)s);

    // Empty: the string is cleared and stays usable.
    internal static void cjv(ATL.ac* s) => ATL.CStringSlot.Free(s);

    internal static void dkq(ATL.bg* s) => cjv((ATL.ac*)s);

    // Destroy: the string's handle is released.
    internal static void dkh(ATL.av* s) => ATL.CStringSlot.Free(s);

    internal static void cgs(ATL.aa* s) => dkh((ATL.av*)s);
}
