using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Xunit;
using static Module1;

public unsafe class InstallerModuleTests
{
    /// <summary>
    /// Ptr puts a pointer in an 8-byte cell. Buf binds a 4-byte slot to a managed stream. Io makes
    /// a 64-byte block whose first field points at that slot.
    /// </summary>
    static byte* Ptr(void* p) { byte* b = Native.Alloc(8); *(void**)b = p; return b; }
    static byte* Buf(Stream s) { byte* b = Native.Alloc(4); SetSlotTarget(b, s); return b; }
    static byte* Io(Stream s) { byte* f = Native.Alloc(64); *(byte**)f = Buf(s); return f; }
    static sbyte* A(string s) => (sbyte*)Marshal.StringToHGlobalAnsi(s);
    static MemoryStream M(string s) => new MemoryStream(Encoding.ASCII.GetBytes(s));

    // std string of w-byte characters at a
    static byte* Str(byte* a, string s, int w)
    {
        // Inline capacity is 16 bytes: 16 narrow or 8 wide chars. "hello" (5 < 16) stays inline
        // with capacity 15, while the 19-char string goes to the heap with capacity 19.
        int inl = 16 / w;
        byte* d = s.Length < inl ? a : (byte*)Marshal.AllocHGlobal((s.Length + 1) * w);
        if (d != a) *(byte**)a = d;
        for (int i = 0; i <= s.Length; i++)
            if (w == 2) ((char*)d)[i] = i < s.Length ? s[i] : '\0'; else d[i] = (byte)(i < s.Length ? s[i] : 0);
        *(int*)(a + 16) = s.Length;
        *(int*)(a + 20) = Math.Max(s.Length, inl - 1);
        return a;
    }
    static string ReadString(byte* a, int w)
    {
        // Heap storage is told apart from inline storage by capacity, not by length.
        byte* d = *(int*)(a + 20) >= 16 / w ? *(byte**)a : a;
        return w == 2 ? new string((char*)d, 0, *(int*)(a + 16)) : new string((sbyte*)d, 0, *(int*)(a + 16));
    }
    static byte* Thread(delegate*<CTThreadObject*, uint> run, int size)
    {
        byte* t = Native.Alloc(size);
        *(byte**)t = Ptr(run);
        return t;
    }
    /// <summary>
    /// Spins until the int at offset 16 becomes nonzero.
    /// </summary>
    static uint Idle(CTThreadObject* t) { while (*(int*)((byte*)t + 16) == 0) System.Threading.Thread.Sleep(1); return 0; }

    [Fact]
    public void DownloadsOnWorkerThread()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        byte* d = (byte*)Marshal.AllocHGlobal(100), url = Native.Alloc(4), file = Native.Alloc(4), other = Native.Alloc(4);
        var dl = (CDownloadInstallerFromThread*)d;
        ConstructDownloadInstallerFromThread(dl);
        Native.Text(url, $"http://127.0.0.1:{((IPEndPoint)server.LocalEndpoint).Port}/setup.msi");
        Native.Text(file, dir + "/sub/../setup.msi");
        Native.Text(other, dir + "/other.msi");
        Assert.True(Download(dl, (ATL.CString*)url, (ATL.CString*)file));
        Assert.True(SpinWait.SpinUntil(server.Pending, 20000));
        using (TcpClient client = server.AcceptTcpClient())
        {
            // A second Download while the first is still pending returns false, and other.msi is
            // never created.
            Assert.False(Download(dl, (ATL.CString*)url, (ATL.CString*)other));
            NetworkStream s = client.GetStream();
            var r = new StreamReader(s);
            // The request headers are read up to the blank line before the reply is sent.
            while (r.ReadLine() != "") { }
            byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 7\r\n\r\nPAYLOAD");
            s.Write(reply, 0, reply.Length);
        }
        Stop(dl);
        server.Stop();
        // The stored path has "sub/.." collapsed.
        Assert.Equal(dir + "/setup.msi", Native.Text(d + 60));
        Assert.Equal("PAYLOAD", File.ReadAllText(dir + "/setup.msi"));
        Assert.False(File.Exists(dir + "/other.msi"));
        Assert.False(IsThreadAlive((CTThreadObject*)d));
        Assert.Equal(0, d[96] + d[97]);
    }

    [Fact]
    public void StopsProcessFromThread()
    {
        byte* p = Thread(&Idle, 156);
        var t = (CTThreadObject*)p;
        Assert.NotEqual(-1, CreateThread(t));
        ResumeThread(t);
        *(int*)(p + 104) = 1;
        Stop((CStartProcessFromThread*)p, true);
        Assert.Equal(1, *(int*)(p + 152));
        Assert.True(IsThreadAlive(t));
        *(int*)(p + 104) = *(int*)(p + 152) = 0;
        Stop((CStartProcessFromThread*)p, false);
        Assert.Equal(0, *(int*)(p + 152));
        Assert.False(IsThreadAlive(t));
    }

    [Fact]
    public void WritesRegistryString()
    {
        byte* k = Native.Alloc(4);
        *(int*)k = 77;
        fixed (char* n = "Path", v = "ab")
        {
            Assert.Equal(0, SetStringValue((ATL.CRegKey*)k, n, v, 1u));
            Assert.Equal(1u, RegistryValues[(77, "Path")].Item1);
            // The value is stored as UTF-16 with a terminator: "ab" takes 6 bytes.
            Assert.Equal(new byte[] { 97, 0, 98, 0, 0, 0 }, RegistryValues[(77, "Path")].Item2);
            *(int*)k = 78;
            // A null value gives a nonzero result and writes nothing.
            Assert.Equal(13, SetStringValue((ATL.CRegKey*)k, n, null, 1u));
        }
        Assert.False(RegistryValues.ContainsKey((78, "Path")));
    }

    [Fact]
    public void ClosesMsiHandles()
    {
        byte* h = Native.Alloc(4);
        int closed = ClosedMsiHandles.Count;
        // A zero handle is not closed. Destroy closes 42 but leaves the field as it was. Reset
        // closes it again, zeroes it and returns its address, so the log holds 42 twice.
        DestroyMsiHandle((PMSIHANDLE*)h);
        *(int*)h = 42;
        DestroyMsiHandle((PMSIHANDLE*)h);
        Assert.Equal(42, *(int*)h);
        Assert.True(ResetAndGetAddress((PMSIHANDLE*)h) == (uint*)h);
        Assert.Equal(0, *(int*)h);
        ResetAndGetAddress((PMSIHANDLE*)h);
        Assert.Equal(new uint[] { 42, 42 }, ClosedMsiHandles.GetRange(closed, ClosedMsiHandles.Count - closed));
    }

    [Fact]
    public void StreamDevices()
    {
        sbyte* s = A("abcdefgh"), x = A("........");
        byte* kk = Ptr(Io(M("ab")));
        Assert.Equal(2L, Read((boost.IOStreamReference*)kk, x, 5));
        // Once the stream is drained, Read returns -1. A zero-length read returns 0.
        Assert.Equal(-1L, Read((boost.IOStreamReference*)kk, x, 5));
        byte* lm = Io(M("xy"));
        Assert.Equal(0L, Read((boost.iostreams.detail.IOStreamWrapper*)lm, x, 0));
        Assert.Equal(2L, Read((boost.iostreams.detail.IOStreamWrapper*)lm, x, 5));
        Assert.Equal(-1L, Read((boost.iostreams.detail.IOStreamWrapper*)lm, x, 5));
        var small = new MemoryStream(new byte[5]);
        byte* fb = Native.Alloc(88);
        *(byte**)(fb + 24) = Buf(small);
        // Only 5 of the 8 bytes fit the fixed-size stream, and the count written reflects that.
        Assert.Equal(5L, Write((boost.iostreams.StreamHolderDevice*)Ptr(Ptr(fb)), s, 8));
        Assert.Equal("abcde", Encoding.ASCII.GetString(small.ToArray()));
        var mem = new MemoryStream();
        Assert.Equal(3L, Write((boost.iostreams.IOStreamDevice*)Ptr(Io(mem)), s, 3));
        Assert.Equal("abc", Encoding.ASCII.GetString(mem.ToArray()));
        mem = new MemoryStream();
        byte* ls = Ptr(Buf(new BufferedStream(mem, 64)));
        Assert.Equal(3L, Write((boost.iostreams.detail.StreamBufferWrapper*)ls, s, 3));
        // BufferedStream holds bytes until flushed. The reference flushes on modes 2 and 3, the
        // device only on 3, and mode 1 never flushes.
        Close((boost.StreamBufferReference*)ls, 1);
        Close((boost.iostreams.StreamBufferDevice*)ls, 2);
        Assert.Equal(0L, mem.Length);
        Close((boost.iostreams.detail.StreamBufferWrapper*)ls);
        Assert.Equal(3L, mem.Length);
        var lr = (boost.iostreams.detail.StreamBufferWrapper*)ls;
        Write(lr, s, 1);
        Close((boost.StreamBufferReference*)ls, 2);
        Assert.Equal(4L, mem.Length);
        Write(lr, s, 1);
        Close((boost.iostreams.StreamBufferDevice*)ls, 2);
        Close((boost.StreamBufferReference*)ls, 1);
        Assert.Equal(4L, mem.Length);
        Close((boost.StreamBufferReference*)ls, 3);
        Assert.Equal(5L, mem.Length);
        Write(lr, s, 1);
        Close((boost.iostreams.StreamBufferDevice*)ls, 3);
        Assert.Equal(6L, mem.Length);
    }

    [Fact]
    public void InflatesZlibStreamInChunks()
    {
        const string text = "inflate me, inflate me again, and once more: inflate me!";
        byte[] z = Convert.FromBase64String("eJzLzEvLSSxJVchN1VHIhLMVEtMTM/N0FBLzUhTy85KBQvlFqVZIChQBM/kTfg==");
        byte* lv = Native.Alloc(28), zin = Native.Alloc(z.Length), o = Native.Alloc(8);
        Marshal.Copy(z, 0, (IntPtr)zin, z.Length);
        var zlib = (boost.iostreams.detail.ZlibDecompressor*)lv;
        string Inflate()
        {
            var got = new List<byte>();
            sbyte* i = (sbyte*)zin, end = i + z.Length;
            for (bool more = true; more;)
            {
                sbyte* q = (sbyte*)o;
                // Each call takes at most 5 input bytes and 8 output bytes, and returns false once
                // the stream is done.
                more = Filter(zlib, &i, i + Math.Min(5, end - i), &q, (sbyte*)o + 8, false);
                for (sbyte* c = (sbyte*)o; c < q; c++) got.Add((byte)*c);
                // Every call must leave input, finish or produce output. Otherwise the loop would
                // spin forever.
                Assert.True(i < end || !more || q > (sbyte*)o);
            }
            return Encoding.ASCII.GetString(got.ToArray());
        }
        Assert.Equal(text, Inflate());
        // This byte stays 1 while a stream is open. Close resets it, so the same decompressor can
        // inflate again.
        Assert.Equal(1, lv[24]);
        Close(zlib);
        Assert.Equal(0, lv[24]);
        Assert.Equal(text, Inflate());
    }

    [Fact]
    public void MatchesRegularExpression()
    {
        byte* r = Native.Alloc(92);
        var re = (BoostRegEx*)r;
        fixed (char* bad = "(", good = @"(\d+)-(\d+)")
        {
            // An invalid pattern is rejected and leaves the byte at 89 at 0.
            Assert.False(SetRegExp(re, bad, true));
            Assert.Equal(0, r[89]);
            Assert.True(SetRegExp(re, good, true));
        }
        Assert.False(Search(re, (std.WideStringValue*)Str(Native.Alloc(24), "none", 2)));
        var text = (std.WideStringValue*)Str(Native.Alloc(24), "call 12-34 now", 2);
        Assert.True(Search(re, text));
        // Search keeps a copy of the searched text at the start of the regex object.
        Assert.Equal("call 12-34 now", ReadString(r, 2));
        // The whole match plus two groups gives 3.
        Assert.Equal(3u, GetMatchSize((boost.MatchResults*)(r + 40)));
        fixed (char* upper = "NOW")
        {
            // The flag selects case-sensitive matching, so "NOW" matches only when it is false.
            Assert.True(SetRegExp(re, upper, true));
            Assert.False(Search(re, text));
            Assert.True(SetRegExp(re, upper, false));
            Assert.True(Search(re, text));
        }
    }

    [Fact]
    public void StringHelpers()
    {
        byte* ld = Native.Alloc(40);
        Str(ld + 4, "hello", 1);
        *(long*)(ld + 32) = 2;
        // With position 2, the consumed "he" is replaced by the new string and the position
        // resets: "0123456789abcdefXYZ" + "llo".
        ReplaceConsumed((boost.iostreams.detail.StringSource*)ld, (std.NarrowStringValue*)Str(Native.Alloc(24), "0123456789abcdefXYZ", 1));
        Assert.Equal("0123456789abcdefXYZllo", ReadString(ld + 4, 1));
        Assert.Equal(0L, *(long*)(ld + 32));
        // At position 0 nothing has been consumed, so the string is simply prepended.
        ReplaceConsumed((boost.iostreams.detail.StringSource*)ld, (std.NarrowStringValue*)Str(Native.Alloc(24), "ab", 1));
        Assert.Equal("ab0123456789abcdefXYZllo", ReadString(ld + 4, 1));
        foreach (string t in new[] { "ab", "0123456789" })
        {
            byte* w = Str(Native.Alloc(24), t, 2), c = Native.Alloc(24);
            std.WideStringIterator b, e;
            Assert.True(Begin((std.WideStringValue*)w, &b) == &b && End((std.WideStringValue*)w, &e) == &e);
            // Strings shorter than 8 wide chars begin inside the object itself.
            Assert.True(*(char**)&b == (t.Length < 8 ? (char*)w : *(char**)w));
            Assert.Equal(t.Length, (int)(*(char**)&e - *(char**)&b));
            ConstructWideStringCopy((std.WideStringValue*)c, (std.WideStringValue*)w, default);
            Assert.Equal(t, ReadString(c, 2));
            Assert.Equal(1u, Find((std.WideStringValue*)w, t[1], 0));
            // A search starting after the only match, or past the end, returns uint.MaxValue.
            Assert.Equal(uint.MaxValue, Find((std.WideStringValue*)w, t[0], 1));
            Assert.Equal(uint.MaxValue, Find((std.WideStringValue*)w, t[1], 20));
        }
    }

    [Fact]
    public void DllMainAttachAndExit()
    {
        byte* p = Native.Alloc(12);
        int attached = AfxModuleState.Attached, raw = AfxModuleState.RawAttached, exits = CExitCount;
        // Outside a DLL, construction leaves the flag at 0 and attaches nothing.
        AfxModuleState.IsDll = false;
        ConstructPostDllMain((PostDllMain*)p);
        DestroyPostDllMain((PostDllMain*)p);
        Assert.Equal(0, *(int*)p);
        Assert.Equal(attached, AfxModuleState.Attached);
        AfxModuleState.IsDll = true;
        ConstructPostDllMain((PostDllMain*)p);
        Assert.Equal(1, *(int*)p);
        Assert.True(*(HINSTANCE__**)(p + 4) == AfxGetInstanceHandleHelper());
        Assert.Equal(attached + 1, AfxModuleState.Attached);
        DestroyPostDllMain((PostDllMain*)p);
        Assert.Equal(attached, AfxModuleState.Attached);
        AfxModuleState.IsDll = false;
        // Construct and attach add one raw attach each. The first uninitialize drops one, exits
        // once and clears the flags. A second call does not exit again.
        ConstructPostRawDllMain(null);
        AttachRawDllMain();
        Assert.Equal(raw + 2, AfxModuleState.RawAttached);
        azv = azr = azy = true;
        __scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
        UninitializeDefaultDomain(null);
        Assert.Equal(raw + 1, AfxModuleState.RawAttached);
        Assert.Equal(exits + 1, CExitCount);
        Assert.False(azv || azr || azy);
        Assert.Equal(__scrt_native_startup_state.uninitialized, __scrt_current_native_startup_state);
        UninitializeDefaultDomain(null);
        Assert.Equal(exits + 1, CExitCount);
    }

    [Fact]
    public void ModuleStartUp()
    {
        azt = azn = 1;
        azw = true;
        azx = azu = azl = azo = Progress.Finished;
        cmv(); cmw(); cmx(); cmy(); cmz(); cna(); cnb();
        Assert.True(azt == 0 && azn == 0 && !azw);
        Assert.Equal(new[] { Progress.NotStarted, Progress.NotStarted, Progress.NotStarted, Progress.NotStarted }, new[] { azx, azu, azl, azo });
        azr = false;
        Assert.True(IsManagedStartupNeeded());
        azr = true;
        azy = false;
        Assert.True(IsManagedStartupNeeded());
        __scrt_current_native_startup_state = __scrt_native_startup_state.initializing;
        // While native startup is initializing, no managed startup is reported.
        Assert.False(IsManagedStartupNeeded());
        __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
        azy = true;
        Assert.False(IsManagedStartupNeeded());

        byte* ls = Native.Alloc(4);
        Func<string> message = () => (string)SlotTarget(ls);
        InitializeDefaultAppDomain((LanguageSupport*)ls);
        Assert.Contains("default appdomain", message());
        InitializeUninitializer((LanguageSupport*)ls);
        Assert.Contains("unload events", message());
        bool ran = false;
        RegisterModuleUninitializer((s, e) => ran = true);
        // Raising the unload runs the registered handler, and azn is set to 1.
        ModuleUninitializer._ModuleUninitializer.SingletonDomainUnload(null, EventArgs.Empty);
        Assert.True(ran && azn == 1);

        Exception inner = new Exception("inner"), nested = new Exception("nested");
        var handler = Assert.Throws<ModuleLoadExceptionHandlerException>(() => ThrowNestedModuleLoadException(inner, nested));
        Assert.True(handler.InnerException == inner && handler.NestedException == nested);
        Assert.Equal("m", Assert.Throws<ModuleLoadException>(() => ThrowModuleLoadException("m")).Message);
        Assert.Same(inner, Assert.Throws<ModuleLoadException>(() => ThrowModuleLoadException("m", inner)).InnerException);

        byte* ep = Native.Alloc(16), record = Native.Alloc(4);
        *(byte**)ep = record;
        *(int*)record = unchecked((int)0xC0000005);
        *__current_exception() = null;
        // For this code the filter returns 0 and leaves the current exception unset. For the code
        // below it records the record and throws.
        Assert.Equal(0, CppExceptionFilter((_EXCEPTION_POINTERS*)ep));
        Assert.True(*__current_exception() == null);
        *(int*)record = -529697949;
        Assert.Throws<InvalidOperationException>(() => CppExceptionFilter((_EXCEPTION_POINTERS*)ep));
        Assert.True(*__current_exception() == record);
    }

    [Fact]
    public void ConvertsGuid()
    {
        Guid g = Guid.NewGuid();
        byte* p = Native.Alloc(16);
        Marshal.Copy(g.ToByteArray(), 0, (IntPtr)p, 16);
        // FromGUID reads the byte layout that ToByteArray produces.
        Assert.Equal(g, FromGUID((_GUID*)p));
    }
}
