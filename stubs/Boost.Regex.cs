// Stand-in for boost regex: basic_regex keeps a System.Text.RegularExpressions.Regex in a handle
// slot, regex_search runs it and fills the match results in boost's 32-bit layout (sub-match
// entries of 12 bytes: suffix, prefix, then the groups).
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace boost
{
    /// <summary>basic_regex: the expression's handle slot at +0, its shared count at +4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct BasicRegex { }
    /// <summary>match_results: sub-match vector (begin, end, capacity) at +0, the null sub-match at +16,
    /// the named groups' shared pointer at +28, the singular flag at +40.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 44)] public struct MatchResults { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct SubMatch { }
    /// <summary>A shared pointer: its count at +4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NamedSubsSharedPtr { }
    /// <summary>Holds a match_results pointer at +0.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct MatchResultsHolder { }
}

namespace boost.re_detail_107400
{
    /// <summary>Recursion info: match results at +8.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct RecursionInfo { }
}

namespace boost.regex_constants
{
    public enum _match_flags { match_default = 0 }
}

internal unsafe partial class Module1
{
    /// <summary>Compiles the expression, ignoring case under boost's icase flag; 0, or 2 (bad pattern).</summary>
    internal static uint AssignRegex(boost.BasicRegex* e, char* p, uint f)
    {
        try
        {
            SetSlotTarget(e, new Regex(new string(p), (f & 1048576u) != 0 ? RegexOptions.IgnoreCase : RegexOptions.None));
            return 0u;
        }
        catch (ArgumentException)
        {
            SetSlotTarget(e, null);
            return 2u;
        }
    }

    private static void SubMatch(byte* entry, char* text, int start, int end, bool matched)
    {
        *(int*)entry = (int)(text + start);
        *(int*)(entry + 4) = (int)(text + end);
        entry[8] = (byte)(matched ? 1 : 0);
    }

    /// <summary>regex_search: on a match the results hold suffix, prefix and the groups.</summary>
    internal static bool RegexSearch(std.WideStringConstIterator first, std.WideStringConstIterator last, boost.MatchResults* m, boost.BasicRegex* e, boost.regex_constants._match_flags flags, std.WideStringConstIterator @base)
    {
        char* text = *(char**)&first;
        if (*(int*)e == 0) return false;
        var input = new string(text, 0, (int)(*(char**)&last - text));
        Match match = ((Regex)SlotTarget(e)).Match(input);
        if (!match.Success) return false;
        int count = match.Groups.Count + 2;
        byte* subs = (byte*)@new((uint)(count * 12));
        SubMatch(subs, text, match.Index + match.Length, input.Length, match.Index + match.Length < input.Length);
        SubMatch(subs + 12, text, 0, match.Index, match.Index > 0);
        for (int i = 0; i < match.Groups.Count; i++)
            SubMatch(subs + 24 + i * 12, text, match.Groups[i].Index, match.Groups[i].Index + match.Groups[i].Length, match.Groups[i].Success);
        *(int*)m = (int)subs;
        *(int*)((byte*)m + 4) = *(int*)((byte*)m + 8) = (int)(subs + count * 12);
        return true;
    }

    internal static void RaiseLogicError() => throw new InvalidOperationException("Attempt to access an uninitialized match_results class.");

    /// <summary>match_results destructor; flag 1 frees the object.</summary>
    internal static void DestroyMatchResults(boost.MatchResults* a, uint flags)
    {
        DestroySharedPtr((boost.NamedSubsSharedPtr*)((byte*)a + 28));
        TidySubMatchVector((std.SubMatchVector*)a);
        if ((flags & 1u) != 0) delete(a, 44u);
    }

    internal static void DestroyRecursionInfo(boost.re_detail_107400.RecursionInfo* a) => DestroyMatchResults((boost.MatchResults*)((byte*)a + 8), 0u);
}
