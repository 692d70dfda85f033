using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>The negative filter dialog: a CWnd (handle at +32), lists at +544, +1440 and +2080,
/// timer ids at +2480 and +2484, and at +2584 a handle to its entries (a List of bool, true for an
/// entry the automatic filter made).</summary>
[StructLayout(LayoutKind.Sequential, Size = 2588)]
public struct CNegativeFilterDlg { }

internal partial class Module1
{
    private unsafe static List<bool> FilterEntries(int entries) => (List<bool>)SlotTarget(&entries);

    /// <summary>The number of entries now, the snapshot the lists are refreshed from.</summary>
    internal static int CountEntries(int entries) => FilterEntries(entries).Count;

    /// <summary>Rows of the automatic list: automatic entries among the first count.</summary>
    internal static int CountAutomaticEntries(int entries, int count) => FilterEntries(entries).GetRange(0, count).FindAll(automatic => automatic).Count;

    /// <summary>Rows of the manual list: the other entries among the first count.</summary>
    internal static int CountManualEntries(int entries, int count) => count - CountAutomaticEntries(entries, count);

    /// <summary>Rows of the list of all entries.</summary>
    internal static int CountAllEntries(int entries, int count) => count;

    internal static void cex(int entries, int count)
    {
    }

    internal unsafe static void coy(CNegativeFilterDlg* p, CListCtrl* ctrlList)
    {
    }
}
