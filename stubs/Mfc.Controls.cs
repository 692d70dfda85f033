// Stand-in for MFC's window classes: CWnd and CListCtrl as native objects holding their window
// handle (an int at +32), __POSITION, and the members the negative filter dialog calls, over the
// user32 stand-in.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 36)] public struct CWnd { }

[StructLayout(LayoutKind.Sequential, Size = 36)] public struct CListCtrl { }

public struct __POSITION { }

internal unsafe partial class Module1
{
    /// <summary>CWnd::ShowWindow: SW_HIDE (0) hides the window; returns whether it was visible.</summary>
    internal static int ShowWindow(CWnd* p, int nCmdShow)
    {
        User32.Window window = User32.Find(*(int*)((nint)p + 32L));
        if (window == null) return 0;
        bool wasVisible = window.visible;
        window.visible = nCmdShow != 0;
        return wasVisible ? 1 : 0;
    }

    /// <summary>CListCtrl::SetItemState: the bits of nMask in the row's state take nState's.</summary>
    internal static int SetItemState(CListCtrl* p, int nItem, uint nState, uint nMask)
    {
        User32.Window window = User32.Find(*(int*)((nint)p + 32L));
        if (window == null || nItem < 0 || nItem >= window.rows.Count) return 0;
        window.rows[nItem] = (window.rows[nItem] & ~nMask) | (nState & nMask);
        return 1;
    }

    /// <summary>CListCtrl::SetItemCountEx (LVM_SETITEMCOUNT).</summary>
    internal static int SetItemCountEx(CListCtrl* p, int iCount, uint dwFlags) =>
        SendMessageW((HWND__*)(*(int*)((nint)p + 32L)), 4143u, (uint)iCount, (int)dwFlags);

    /// <summary>The base handler cpi hands on to; nothing is left for it to do.</summary>
    internal static void dpi(CWnd* p)
    {
    }
}
