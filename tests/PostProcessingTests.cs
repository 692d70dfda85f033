using System;
using System.Collections.Generic;
using System.IO;
using TormeraItems;
using Xunit;
using Src = IPostProcessingQueue.eItemSource;
using St = IPostProcessingQueue.CJob.eStates;

public unsafe class PostProcessingTests
{
    /// <summary>
    /// Sizes cover the highest offsets used: the byte at p+370, and the 4-byte slot at dlg+2584
    /// (2584 + 4 = 2588).
    /// </summary>
    readonly byte* p = Native.Alloc(372), dlg = Native.Alloc(2588);
    readonly CPostProcessingItem* item;
    readonly ItemData data = new ItemData();
    readonly Metadata meta = new Metadata();

    static void Slot(byte* at, object o) => Module1.SetSlotTarget(at, o);
    static int Int(byte* at) => *(int*)at;
    static User32.Window Win(byte* obj) => User32.Find(*(int*)(obj + 32));
    /// <summary>
    /// The control's window handle sits 32 bytes into the control, so a fresh window is created
    /// there before the pointer is handed out.
    /// </summary>
    static CListCtrl* List(byte* d, int at) { *(int*)(d + at + 32) = User32.Create(); return (CListCtrl*)(d + at); }

    public PostProcessingTests()
    {
        item = (CPostProcessingItem*)p;
        // Data and metadata are bound once here; a test that rebinds p+8 affects only its own
        // later calls.
        Slot(p + 8, data);
        Slot(p + 324, meta);
    }

    [Fact]
    public void CopiesNativeItemIntoManagedData()
    {
        Native.Text(p + 112, "cur.mp3");
        Native.Text(p + 176, "HQ");
        p[180] = 1;
        // Four capture error codes at 212, 216, 220 and 224 come back in order as 1..4.
        for (int i = 0; i < 4; i++) *(int*)(p + 212 + 4 * i) = i + 1;
        Native.Text(p + 360, "native net");
        // An empty source URL keeps the existing "old"; an empty meta genre keeps "Rock"; the meta
        // network name wins over the native one.
        Slot(p + 320, "");
        meta.Artist = "A"; meta.Genre = ""; meta.Year = 2001; meta.TvNetworkName = "meta net";
        data.fileTagsData.genre = "Rock"; data.fileTagsData.trackNumber = 5; data.fileTagsData.sourceUrl = "old";
        Module1.UpdateItemData(item);
        var t = data.fileTagsData;
        Assert.Equal("cur.mp3", data.currentFilePath);
        Assert.Equal("HQ", data.converterData.profileName);
        Assert.True(data.converterData.automaticQuality);
        Assert.Equal(new[] { 1, 2, 3, 4 }, data.converterData.captureErrors);
        // Album artist copies artist, and duration is -1 while meta has none.
        Assert.Equal(("A", "A", "Rock", 5, 2001, -1), (t.artist, t.albumArtist, t.genre, t.trackNumber, t.year, t.duration));
        Assert.Equal(("meta net", "old"), (t.tvNetworkName, t.sourceUrl));

        // For FullMusicClipStream the album artist stays null, and 3.5 minutes becomes 210000 ms.
        var d2 = new ItemData { sourceType = SourceType.FullMusicClipStream };
        Slot(p + 8, d2);
        Slot(p + 320, "http://x");
        meta.Duration = TimeSpan.FromMinutes(3.5);
        Module1.UpdateItemData(item);
        Assert.Equal((null, 210000, "http://x"), (d2.fileTagsData.albumArtist, d2.fileTagsData.duration, d2.fileTagsData.sourceUrl));
    }

    [Fact]
    public void ItemStates()
    {
        Action<Action, St, bool> check = (f, s, ok) =>
        {
            f();
            Assert.Equal(s, Module1.GetState((CTormeraItemState*)(p + 36)));
            Assert.Equal(ok, Module1.IsProcessedOk(item));
        };
        check(() => Module1.SetProcessedOk(item), St.STATE_PROCESSED_OK, true);
        check(() => Module1.SetProcessedWithWarning(item), St.STATE_PROCESSED_WITH_WARNING, true);
        check(() => Module1.SetProcessedWithError(item), St.STATE_PROCESSED_WITH_ERROR, false);
        check(() => Module1.ResetState(item), St.STATE_UNKNOWN, false);
        // A job is bound first so the assert below shows SetFailed leaves the item unbound.
        Module1.Bind(item, new PostProcessing.PPQJob());
        check(() => Module1.SetFailed(item), St.STATE_FAILED_MIN, false);
        Assert.True(Module1.IsUnbound(item));
    }

    [Fact]
    public void JobBinding()
    {
        Assert.True(Module1.IsUnbound(item));
        // Any non-null pointer makes the item count as bound.
        Module1.Bind(item, (IPostProcessingQueue.CJob*)0x1234);
        Assert.False(Module1.IsUnbound(item));
        Module1.Bind(item, new PostProcessing.PPQJob());
        // Binding a managed job leaves the int at p+24 at 0 and still counts as bound.
        Assert.Equal(0, Int(p + 24));
        Assert.False(Module1.IsUnbound(item));
        Module1.Bind(item, (IPostProcessingQueue.CJob*)0x1234);
        Assert.Null(Module1.GetJob((JobHandle*)(p + 20)));
        // ResetState unbinds as well as clearing the state.
        Module1.ResetState(item);
        Assert.True(Module1.IsUnbound(item));
    }

    [Fact]
    public void SourceRules()
    {
        string[] expected = { "100000", "100000", "010011", "011010", "001110", "000100", "000011", "000011", "000011" };
        p[370] = 1;
        for (int s = 0; s < expected.Length; s++)
        {
            *(int*)(p + 32) = s;
            bool[] r = { Module1.IsMusicCbsOrCdText(item), Module1.IsMusicCapture(item), Module1.IsVideoOrMultitrackCapture(item), Module1.IsVideoSource(item), Module1.IsRecordingSource(item), Module1.cua(item) };
            Assert.Equal(expected[s], string.Concat(Array.ConvertAll(r, b => b ? "1" : "0")));
        }
        // With the flag at 370 cleared, cua is false even for source 8, whose row expects it set.
        p[370] = 0;
        Assert.False(Module1.cua(item));
    }

    [Fact]
    public void JingleDetection()
    {
        ManagedConfig.PostProcessingConfig.Instance.MinSongLength = 30;
        Func<Src, int, bool, bool> jingle = (s, ms, continuous) =>
        {
            *(int*)(p + 32) = (int)s;
            data.songLengthInMilliseconds = ms;
            data.rippedFileData.isContinuousRip = continuous;
            // Preset to true so each case shows whether the call clears the flag.
            data.isJingle = true;
            Module1.UpdateJingleFlag(item);
            return data.isJingle;
        };
        // MinSongLength 30 gives a 30000 ms limit: 29999 is a jingle, 30000 is not, and 0 never
        // is.
        Assert.True(jingle(Src.ITEM_MUSIC_CAPTURE, 29999, false));
        Assert.False(jingle(Src.ITEM_MUSIC_CAPTURE, 30000, false));
        Assert.False(jingle(Src.ITEM_MUSIC_CAPTURE, 0, false));
        // A continuous rip exempts music capture but not video capture.
        Assert.False(jingle(Src.ITEM_MUSIC_CAPTURE, 5000, true));
        Assert.True(jingle(Src.ITEM_VIDEO_CAPTURE, 5000, true));
        Assert.False(jingle(Src.ITEM_VIDEO_FILES, 5000, false));
    }

    [Fact]
    public void DuplicatesToDelete()
    {
        Module1.AddDuplicateFileToBeDeleted(item, 5);
        Module1.AddDuplicateFileToBeDeleted(item, 7);
        // The repeated 5 is ignored and first-insertion order is kept.
        Module1.AddDuplicateFileToBeDeleted(item, 5);
        Assert.Equal(new[] { 5, 7 }, data.duplicateFilesToBeDeleted);
    }

    [Fact]
    public void SongLengthFromFile()
    {
        string wav = Path.Combine(Path.GetTempPath(), "pp-test.wav");
        var w = new BinaryWriter(File.Create(wav));
        w.Write("RIFF".ToCharArray()); w.Write(36 + 24000); w.Write("WAVEfmt ".ToCharArray());
        // Mono 8-bit at 8000 Hz is 8000 bytes per second, so 24000 data bytes give 3000 ms.
        w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
        w.Write("data".ToCharArray()); w.Write(24000); w.Write(new byte[24000]);
        w.Close();
        Native.Text(p + 112, wav);
        Assert.Equal(3000, Module1.GetSongLength(item));
        // A missing path still yields 3000, and the -1 case shows the stored length is returned
        // without reading the file.
        Native.Text(p + 112, wav + ".missing");
        Assert.Equal(3000, Module1.GetSongLength(item));
        data.songLengthInMilliseconds = -1;
        Assert.Equal(-1, Module1.GetSongLength(item));
        File.Delete(wav);
    }

    [Fact]
    public void Paths()
    {
        byte* s = Native.Alloc(4);
        Native.Text(s, "pre");
        Module1.SetPreBufferPath(item, (ATL.CString*)s);
        // Reusing the slot after SetPreBufferPath leaves the pre path unchanged, as the assert
        // below shows.
        Native.Text(s, "post");
        Module1.SetPostBufferPath(item, (ATL.CString*)s);
        Assert.Equal(("pre", "post"), (Native.Text((byte*)Module1.GetPreBufferPath(item)), Native.Text((byte*)Module1.GetPostBufferPath(item))));
        Native.Text(p + 112, "cur");
        Module1.ClearCurrentFile(item);
        Assert.Equal("", Native.Text(p + 112));
    }

    [Fact]
    public void QualityOrdering()
    {
        Func<long, double, SourceType, IntPtr> info = (score, rating, type) =>
            (IntPtr)Module1.ConstructQualityInfo((h.MoAutomaticFileQualityInfo*)Native.Alloc(24), new MediaManager.Model.MediaFile { QualityScore = score, AutoloadResultRating = rating, SourceType = type });
        Func<IntPtr, IntPtr, bool> less = (a, b) => Module1.IsHigherQuality((h.MoAutomaticFileQualityInfo*)a, (h.MoAutomaticFileQualityInfo*)b);
        IntPtr video = info(5, 1.5, SourceType.MusicVideoStream), best = info(100, 2.0, SourceType.MusicVideoStream);
        IntPtr high = info(9, 0.5, SourceType.Unknown), low = info(7, 9.0, SourceType.FullMusicClipStream);
        byte* v = (byte*)video;
        // Layout of the 24-byte info: score at 0, rating at 8, and a flag byte at 16 that is 1 for
        // MusicVideoStream and 0 otherwise.
        Assert.Equal((5L, 1.5, (byte)1), (*(long*)v, *(double*)(v + 8), v[16]));
        Assert.Equal(0, ((byte*)high)[16]);
        // In every pair here score decides: 9 beats 5 despite the flag, and beats 7 despite rating
        // 9.0.
        Assert.True(less(high, video));
        Assert.False(less(video, high));
        Assert.True(less(high, low));
        Assert.False(less(low, high));
        Assert.True(less(best, video));
        Assert.False(less(video, best));
    }

    [Fact]
    public void FilterDialogTimer()
    {
        var d = (CNegativeFilterDlg*)dlg;
        // With no window handle at dlg+32, starting fails and the timer field stays 0.
        Assert.False(Module1.StartTimer(d));
        Assert.Equal(0, Int(dlg + 2480));
        *(int*)(dlg + 32) = User32.Create();
        Assert.True(Module1.StartTimer(d));
        // A second start while running fails and adds no timer.
        Assert.False(Module1.StartTimer(d));
        Assert.Equal(new nuint[] { 2 }, Win(dlg).timers);
        Module1.StopTimer(d);
        Assert.Empty(Win(dlg).timers);
        Assert.True(Module1.StartTimer(d));
        *(int*)(dlg + 2484) = (int)Module1.SetTimer(Int(dlg + 32), 7, 50, 0);
        Module1.coh(d);
        Assert.Equal(0, Int(dlg + 2484));
        Assert.Equal(new nuint[] { 2 }, Win(dlg).timers);
    }

    [Fact]
    public void FilterDialogLists()
    {
        var d = (CNegativeFilterDlg*)dlg;
        *(int*)(dlg + 32) = User32.Create();
        CListCtrl* all = List(dlg, 544), manual = List(dlg, 1440), auto = List(dlg, 2080);
        Slot(dlg + 2584, new List<bool> { true, false, true, true });
        Module1.SetItemCountEx(manual, 9, 3);
        // The all-list gets one row per bool; the auto-list gets the three true ones and is
        // invalidated; the manual count is left at 9.
        Module1.RefreshLists(d, 1, 0);
        Assert.Equal((4, 9, 3), (Win((byte*)all).rows.Count, Win((byte*)manual).rows.Count, Win((byte*)auto).rows.Count));
        Assert.True(Win((byte*)auto).invalid && !Win((byte*)manual).invalid);
        Module1.RefreshLists(d, 0, 1);
        Assert.Single(Win((byte*)manual).rows);

        // 44 bytes is an x86 NMLISTVIEW: a 12-byte header, then the item at 12 and the new state
        // at 20.
        byte* nm = Native.Alloc(44);
        int* result = (int*)Native.Alloc(4);
        *result = 5;
        Action<int, uint> notify = (row, state) => { *(int*)(nm + 12) = row; *(uint*)(nm + 20) = state; Module1.OnListItemChanged(d, (tagNMHDR*)nm, result); };
        Module1.SetItemState(all, 2, 7, 7);
        Module1.SetItemState(all, 1, 3, 3);
        notify(2, 2);
        notify(1, 4);
        notify(-1, 3);
        Assert.Equal(new uint[] { 0, 3, 4, 0 }, Win((byte*)all).rows);
        Assert.Equal(0, *result);

        Module1.SetItemState(auto, 0, 2, 2);
        Module1.SetItemState(auto, 2, 2, 2);
        // 4108 is LVM_GETNEXTITEM with LVNI_SELECTED from -1; a position is index + 1, so 0 means
        // no more.
        __POSITION* pos = (__POSITION*)(Module1.SendMessageW((HWND__*)Int((byte*)auto + 32), 4108, uint.MaxValue, 2) + 1);
        Assert.Equal((0, 3), (Module1.GetNextSelectedItem(auto, &pos), (int)pos));
        Assert.Equal((2, 0), (Module1.GetNextSelectedItem(auto, &pos), (int)pos));

        Module1.coz(d);
        Assert.False(Win(dlg).visible);
        Win(dlg).visible = true;
        Module1.cpa(d);
        Assert.False(Win(dlg).visible);
    }
}
