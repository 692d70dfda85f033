// Stand-in for the C runtime's heap: operator new and the sized operator delete on the process
// heap, memmove, the boost shared count a shared pointer releases, and C++/CLI's gcroot: a 4-byte
// slot holding a GCHandle to a managed object (0 while empty).
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct HWND__ { }

namespace boost.detail
{
    /// <summary>The counter pointer of a shared pointer (null while empty).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct shared_count { }
}

internal unsafe partial class Module1
{
    internal static void* @new(uint size) => Marshal.AllocHGlobal((int)size).ToPointer();

    internal static void delete(void* block, uint size) => Marshal.FreeHGlobal(new IntPtr(block));

    internal static void memmove(void* destination, void* source, uint size) =>
        Buffer.MemoryCopy(source, destination, size, size);

    /// <summary>
    /// Drops one use of a shared count (a spare word, the use count at +4, the weak count at
    /// +8); the last use drops the weak reference the uses hold, and the last weak reference
    /// frees the counter.
    /// </summary>
    internal static void ReleaseCounter(void* counter)
    {
        int* count = (int*)counter;
        if (System.Threading.Interlocked.Decrement(ref count[1]) == 0 &&
            System.Threading.Interlocked.Decrement(ref count[2]) == 0)
        {
            delete(counter, 12u);
        }
    }

    internal static void ReleaseCounter(int counter) => ReleaseCounter((void*)counter);

    /// <summary>The object a gcroot slot holds; null while empty.</summary>
    internal static object SlotTarget(void* slot) =>
        *(int*)slot == 0 ? null : GCHandle.FromIntPtr(new IntPtr(*(int*)slot)).Target;

    /// <summary>Frees the slot's handle, then holds target in it (null leaves it empty).</summary>
    internal static void SetSlotTarget(void* slot, object target)
    {
        if (*(int*)slot != 0)
            GCHandle.FromIntPtr(new IntPtr(*(int*)slot)).Free();
        *(int*)slot = target == null ? 0 : GCHandle.ToIntPtr(GCHandle.Alloc(target)).ToInt32();
    }
}
