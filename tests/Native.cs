using System;
using System.Runtime.InteropServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Native objects for the tests: zeroed blocks and CString slots.</summary>
internal static unsafe class Native
{
    /// <summary>
    /// AllocHGlobal leaves memory undefined, so every byte is zeroed; tests rely on fields they
    /// never set reading as 0.
    /// </summary>
    public static byte* Alloc(int size)
    {
        byte* block = (byte*)Marshal.AllocHGlobal(size);
        for (int i = 0; i < size; i++) block[i] = 0;
        return block;
    }

    public static void Text(byte* slot, string text) => ATL.CStringSlot.Set(slot, text);

    public static string Text(byte* slot) => ATL.CStringSlot.Get(slot);
}
