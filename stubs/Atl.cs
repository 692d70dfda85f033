// Stand-in for ATL's CString: the string object is one 4-byte slot that holds a pinned GCHandle
// to a System.String (0 while empty); its text is the pinned string's characters.
using System;
using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct CString { }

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
    internal static void AssignCString(ATL.CString* target, ATL.CString* source) => ATL.CStringSlot.Set(target, ATL.CStringSlot.Get(source));

    // Text: the address of the string's characters, valid while the string is held.
    internal static char* GetCStringText(ATL.CString* s) => ATL.CStringSlot.Text(s);

    // Empty: the string is cleared and stays usable.
    internal static void EmptyCString(ATL.CString* s) => ATL.CStringSlot.Free(s);

    // Destroy: the string's handle is released.
    internal static void DestroyCString(ATL.CString* s) => ATL.CStringSlot.Free(s);
}
