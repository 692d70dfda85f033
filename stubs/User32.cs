// Stand-in for user32 and the common controls: windows with small-integer handles (from 1), each
// keeping its visibility, whether it waits for a repaint, its timers and, as a list view, its
// rows' states; SetTimer, KillTimer, InvalidateRect and the list-view messages of SendMessageW
// work over them. tagNMHDR and tagNMLISTVIEW are the 32-bit notification layouts.
using System.Collections.Generic;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)] public struct tagNMHDR { }

/// <summary>Header at +0, iItem at +12, uNewState at +20.</summary>
[StructLayout(LayoutKind.Sequential, Size = 44)] public struct tagNMLISTVIEW { }

internal static class User32
{
    internal class Window
    {
        public bool visible = true, invalid;
        public readonly HashSet<nuint> timers = new HashSet<nuint>();
        public readonly List<uint> rows = new List<uint>();
    }

    internal static readonly List<Window> windows = new List<Window>();

    internal static int Create()
    {
        windows.Add(new Window());
        return windows.Count;
    }

    internal static Window Find(int hWnd) => hWnd > 0 && hWnd <= windows.Count ? windows[hWnd - 1] : null;
}

internal unsafe partial class Module1
{
    internal static nuint SetTimer(int hWnd, nuint nIDEvent, uint uElapse, nint lpTimerFunc)
    {
        User32.Window window = User32.Find(hWnd);
        if (window == null || nIDEvent == 0) return 0;
        window.timers.Add(nIDEvent);
        return nIDEvent;
    }

    internal static int KillTimer(int hWnd, nuint uIDEvent) => User32.Find(hWnd)?.timers.Remove(uIDEvent) == true ? 1 : 0;

    internal static int InvalidateRect(int hWnd, nint lpRect, int bErase)
    {
        User32.Window window = User32.Find(hWnd);
        if (window == null) return 0;
        window.invalid = true;
        return 1;
    }

    /// <summary>LVM_GETNEXTITEM (4108) and LVM_SETITEMCOUNT (4143) over the window's rows.</summary>
    internal static int SendMessageW(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        User32.Window window = User32.Find((int)hWnd);
        if (window == null) return 0;
        List<uint> rows = window.rows;
        switch (Msg)
        {
            case 4108u:
                for (int i = (int)wParam + 1; i < rows.Count; i++)
                    if ((rows[i] & lParam) == lParam) return i;
                return -1;
            case 4143u:
                if ((int)wParam < rows.Count) rows.RemoveRange((int)wParam, rows.Count - (int)wParam);
                while (rows.Count < (int)wParam) rows.Add(0);
                return 1;
        }
        return 0;
    }
}
