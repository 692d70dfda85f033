using CaptureCore;
using Dialog_API;
using MetaWebEx;
using Xunit;
using Cat = CaptureCoreCategory;
using F = ManagedInterfaces.EnumTormeraFeatures;
using S = IPostProcessingQueue.CJob.eStates;

/// <summary>
/// xUnit builds a new instance for every test, so each test gets its own 544-byte core block with
/// all handles freshly bound. Offsets into b must match where CCaptureCore keeps each field. The
/// tests write raw bytes such as b[217] and b[421] to flip single fields.
/// </summary>
public unsafe class CaptureCoreTests
{
    /// <summary>
    /// One object implements all three interfaces, so a single instance can be the features
    /// validator, the post-processing sink and the component. finalized counts FinalizeCO calls for
    /// StopFeature.
    /// </summary>
    class Service : ManagedInterfaces.IFeaturesValidator, PostProcessing.IPostProcessing, ManagedInterfaces.ICOMediatorManaged
    {
        public int finalized;
        public void FinalizeCO() => finalized++;
    }

    /// <summary>
    /// Static because Heard is handed out as an unmanaged function pointer, which cannot capture
    /// the test instance. Statics outlive a test, so the constructor resets it.
    /// </summary>
    static int heard;
    static void Heard(void* l) => heard++;

    readonly byte* b = Native.Alloc(544);
    CCaptureCore* p => (CCaptureCore*)b;
    readonly Engine mwe = new Engine();
    readonly CaptureCoreManaged events = new CaptureCoreManaged();
    readonly UserDataEventsManaged user = new UserDataEventsManaged();
    readonly CaptureCoreLicenseChecker lic = new CaptureCoreLicenseChecker();
    readonly MetaWebExConfigManaged config = new MetaWebExConfigManaged();
    readonly FingerprintServiceManaged fingerprint = new FingerprintServiceManaged();
    readonly AdaptiveStreamingJoinerManaged joiner = new AdaptiveStreamingJoinerManaged();
    readonly Service component = new Service();

    public CaptureCoreTests()
    {
        heard = 0;
        // A fresh DialogAPI per test keeps Offered and Paid from leaking into another test's
        // assertions.
        DialogAPI.Instance = new DialogAPI();
        // The engine handle sits at offset 12. NoEngine clears this same slot, so the two offsets
        // must stay in step.
        Module1.SetMetaWebEx(Module1.AllocMetaWebExHandle((MetaWebExHandle*)(b + 12)), mwe);
        Module1.SetUserDataEvents(Module1.AllocUserDataEventsHandle((UserDataEventsHandle*)(b + 212)), user);
        Module1.SetLicenseChecker(Module1.AllocLicenseCheckerHandle((gc*)(b + 224)), lic);
        Module1.SetSlotTarget(b + 396, events);
        Module1.AllocPostProcessingHandle((PostProcessingHandle*)(b + 400));
        Module1.AllocFeaturesValidatorHandle((FeaturesValidatorHandle*)(b + 404));
        Module1.SetAdaptiveStreamingJoiner(Module1.AllocAdaptiveStreamingJoinerHandle((AdaptiveStreamingJoinerHandle*)(b + 408)), joiner);
        Module1.SetMetaWebExConfig(Module1.AllocMetaWebExConfigHandle((MetaWebExConfigHandle*)(b + 412)), config);
        Module1.AllocSiteHintHandle((SiteHintHandle*)(b + 424));
        Module1.SetFingerprintService(Module1.AllocFingerprintServiceHandle((FingerprintServiceHandle*)(b + 528)), fingerprint);
        Module1.AllocTvSessionTagsHandle((TvSessionTagsHandle*)(b + 532));
        Module1.SetComponent(Module1.AllocComponentHandle((ComponentHandle*)(b + 536)), component);
    }

    /// <summary>
    /// Unbinds the engine so a test can check that getters fall back to defaults and setters do
    /// nothing.
    /// </summary>
    void NoEngine() => Module1.SetMetaWebEx((MetaWebExHandle*)(b + 12), null);

    /// <summary>
    /// Builds an item with a fresh engine item, the given MetaWebId and video flag, and a preset
    /// downloading status.
    /// </summary>
    static CaptureCoreTormeraItem Item(Cat c, int id = 1, bool video = false, S s = S.STATE_UNKNOWN)
    {
        var i = new CaptureCoreTormeraItem { Category = c, mweItem = new Item() };
        i.coreItem.MetaWebId = id;
        i.coreItem.IsVideo = video;
        i.SetDownloadingStatus(s);
        return i;
    }

    [Fact]
    public void SetUp()
    {
        var v = new Service();
        // The pointer values 8 and 16 here are only compared by address and never read through.
        Module1.InitCaptureCore(p, v, v, (ITormeraManager*)8);
        Assert.Same(v, Module1.GetFeaturesValidator((FeaturesValidatorHandle*)(b + 404)));
        Assert.Same(v, Module1.GetPostProcessing((PostProcessingHandle*)(b + 400)));
        Assert.Same(v, lic.featuresValidator);
        Assert.True(p->m_pTormeraManager == (ITormeraManager*)8);
        var l = (ICaptureCoreListener*)Native.Alloc(8);
        Module1.SetListener(p, l);
        Assert.True(p->_pListener == l);

        var core = new AudioCore();
        byte* d = Native.Alloc(20), e = Native.Alloc(12), r = Native.Alloc(8);
        // The AudioCore handles are constructed first, inside d at +12 and e at +4, because the
        // constructors below store core into them.
        Module1.ConstructAudioCoreHandle((AudioCoreHandle*)(d + 12));
        Module1.ConstructAudioCoreHandle((AudioCoreHandle*)(e + 4));
        Module1.ConstructSystemDefaultPlaybackDevice((CTormeraSystemDefaultPlaybackDevice*)d, (ITormeraManager*)8, core);
        Module1.ConstructSystemPlaybackDeviceEnabler((CTormeraSystemPlaybackDeviceEnabler*)e, core);
        Assert.Same(core, Module1.GetAudioCore((AudioCoreHandle*)(d + 12)));
        Assert.Same(core, Module1.GetAudioCoreConst((AudioCoreHandle*)(e + 4)));
        Assert.True(((CTormeraSystemDefaultPlaybackDevice*)d)->_pTormeraManager == (ITormeraManager*)8);
        Module1.ConstructPlaybackDeviceResolver((CPlaybackDeviceResolver*)r, (IHsdDefaultPlaybackDeviceReseter*)16);
        Assert.True(((CPlaybackDeviceResolver*)r)->_pHsdReseter == (IHsdDefaultPlaybackDeviceReseter*)16);
    }

    [Fact]
    public void Sound()
    {
        Module1.SetFeatureMuted(p, true, true);
        Module1.SetFeatureVolume(p, false, 30);
        Assert.True(mwe.Video.IsMuted && Module1.IsFeatureMuted(p, true) && !Module1.IsFeatureMuted(p, false));
        Assert.Equal(30, Module1.GetFeatureVolume(p, false));

        Module1.SetMute(p, true);
        Assert.True(Module1.IsMute(p) && mwe.Tagging.IsMuted && !mwe.Continuous.IsMuted);
        // With this byte set, SetVolume reaches Continuous but leaves Tagging at its default of
        // 50.
        b[217] = 1;
        Module1.SetVolume(p, 70);
        Assert.Equal(70, Module1.GetVolume(p));
        Assert.Equal(70, mwe.Continuous.VolumeLevel);
        Assert.Equal(50, mwe.Tagging.VolumeLevel);
        Module1.SetMute(p, false);
        // Muting still works with the Continuous recorder gone.
        mwe.Continuous = null;
        Module1.SetMute(p, true);
        Assert.True(Module1.IsMute(p));

        // Without an engine, feature volume reads 50 and unmuted. SetVolume is ignored, and
        // GetVolume keeps the 70 set earlier.
        NoEngine();
        Assert.Equal(50, Module1.GetFeatureVolume(p, true));
        Assert.False(Module1.IsFeatureMuted(p, true));
        Module1.SetVolume(p, 10);
        Assert.Equal(70, Module1.GetVolume(p));
    }

    [Fact]
    public void StopFeature()
    {
        var l = (ICaptureCoreListener*)Native.Alloc(8);
        l->OnFeatureStopped = (delegate*<void*, void>)&Heard;
        Module1.SetListener(p, l);
        mwe.Video.Started = true;
        // Stopping video restores the backed-up volume of 20, clears is_mute_on and resets the
        // backup to 50.
        p->is_mute_on = 1;
        p->m_volume_backup = 20;
        // With this byte set, stopping the video feature calls FinalizeCO once. Stopping the other
        // feature does not call it again.
        b[264] = 1;
        Module1.StopFeature(p, true);
        Assert.False(mwe.Video.Started);
        Assert.True(mwe.Video.IsMuted);
        Assert.Equal(20, mwe.Video.VolumeLevel);
        Assert.Equal(0, p->is_mute_on);
        Assert.Equal(50, p->m_volume_backup);
        Assert.Equal(1, component.finalized);
        Assert.Equal(1, heard);
        Module1.StopFeature(p, false);
        Assert.Equal(1, component.finalized);
        Assert.Equal(2, heard);
        // Without an engine the listener is not notified.
        NoEngine();
        Module1.StopFeature(p, true);
        Assert.Equal(2, heard);
    }

    [Fact]
    public void RecorderState()
    {
        mwe.Tagging.Recording[7] = 0.5;
        mwe.Tagging.Recording[8] = 1.5;
        mwe.Tagging.Started = true;
        // Without an id the levels are averaged: (0.5 + 1.5) / 2 = 1.0. With id 7 only that
        // recorder's 0.5 counts.
        Assert.Equal(1.0, Module1.GetAvgVolumeLevel(p));
        Assert.Equal(0.5, Module1.GetAvgVolumeLevel(p, 7));
        Assert.True(Module1.IsRecording(p) && Module1.IsRecording(p, 8) && !Module1.IsRecording(p, 9) && Module1.IsHooking(p));
        Module1.SetHighSpeedHooking(p, true);
        Module1.SetOptimizedForAudiobooks(p, true);
        Module1.SetStudioQualityRecording(p, true);
        Assert.True(Module1.IsHighSpeedHooking(p) && Module1.IsOptimizedForAudiobooks(p) && Module1.IsStudioQualityRecording(p));
        RecordingSpeed s = new RecordingSpeed(), v = new RecordingSpeed();
        Module1.SetCurrentRecordingSpeed(p, s);
        Module1.SetVideoRecordingSpeed(p, v);
        Assert.Same(s, Module1.GetCurrentRecordingSpeed(p));
        Assert.Same(v, Module1.GetVideoRecordingSpeed(p));
        Assert.Same(v, mwe.Video.CurrentRecordingSpeed);
        Module1.CaptureSubtitles(p, true);
        Module1.SetAdvancedSplitting(p, true);
        Assert.True(mwe.Video.Hook.CapturesSubtitles && mwe.Video.AdvancedSplitting);

        // Without an engine, getters return 0, false or null, and setters leave the engine's
        // values as they were.
        NoEngine();
        Module1.SetHighSpeedHooking(p, false);
        Module1.SetCurrentRecordingSpeed(p, null);
        Module1.SetVideoRecordingSpeed(p, null);
        Module1.CaptureSubtitles(p, false);
        Module1.SetAdvancedSplitting(p, false);
        Assert.Equal(0.0, Module1.GetAvgVolumeLevel(p) + Module1.GetAvgVolumeLevel(p, 7));
        Assert.False(Module1.IsRecording(p) || Module1.IsRecording(p, 8) || Module1.IsHooking(p) || Module1.IsHighSpeedHooking(p)
            || Module1.IsOptimizedForAudiobooks(p) || Module1.IsStudioQualityRecording(p));
        Assert.Null(Module1.GetCurrentRecordingSpeed(p));
        Assert.Null(Module1.GetVideoRecordingSpeed(p));
        Assert.True(mwe.Tagging.IsHighSpeedHooking && mwe.Video.Hook.CapturesSubtitles && mwe.Video.AdvancedSplitting);
    }

    [Fact]
    public void SiteData()
    {
        var m = mwe.SiteMetadata;
        Assert.Same(m.WebLinks, Module1.GetWebLinks(p));
        Assert.Same(m.VideoSiteHints, Module1.GetSiteHints(p, true));
        Assert.Same(m.AudioSiteHints, Module1.GetSiteHints(p, false));
        Assert.Same(m.AudioSiteHints, Module1.GetAudioSiteHints(p));
        Assert.Same(m.VideoSiteHints, Module1.GetVideoSiteHints(p));
        Assert.Same(m.CustomRecordingModesSiteHints, Module1.GetCustomRecordingModesSiteHints(p));
        Assert.Same(SiteMetadata.KnownBrowserNames, Module1.GetKnownBrowserNames(p));
        Assert.Same(mwe, Module1.GetDomainRecognizer(p));
        var hint = new SiteHint();
        hint.Browsers.Add(new SiteHintBrowser { Id = "Fox" });
        hint.Browsers.Add(new SiteHintBrowser { Id = "web" });
        // Matching ignores case and looks for the id inside the path. "FOXWEB.EXE" contains both
        // ids, and the first listed browser wins.
        Assert.Same(hint.Browsers[1], Module1.FindSiteHintBrowser(p, hint, @"C:\App\WebView.exe"));
        Assert.Same(hint.Browsers[0], Module1.FindSiteHintBrowser(p, hint, "FOXWEB.EXE"));
        Assert.Null(Module1.FindSiteHintBrowser(p, hint, "other.exe"));
        NoEngine();
        Assert.True(Module1.GetWebLinks(p) == null && Module1.GetSiteHints(p, true) == null && Module1.GetKnownBrowserNames(p) == null
            && Module1.GetCustomRecordingModesSiteHints(p) == null && Module1.GetDomainRecognizer(p) == null);
    }

    [Fact]
    public void EngineHelpers()
    {
        Assert.IsType<BrowsersUrlsMonitor>(Module1.CreateBrowsersUrlsMonitor(p));
        Assert.IsType<OpenedSourcesMonitor>(Module1.CreateOpenedSourcesMonitor(p));
        Assert.IsType<UrlListRecorder>(Module1.CreateUrlListRecorder(p));
        Assert.IsType<DisplayResolutionManager>(Module1.CreateDisplayResolutionManager(p));
        Assert.IsType<AudioCore>(Module1.LoadAudioCore(p));
        var d = Assert.IsType<RecommendedRecordingSpeedDetectorManaged>(
            Module1.CreateRecommendedRecordingSpeedDetector(p, new Capture.RecordingSpeedDetectorCreationParams { StreamingProcessId = 5 }));
        Assert.Equal(5, Assert.IsType<RecommendedSpeedDetector>(d.detector).Params.StreamingProcessId);
    }

    [Fact]
    public void StartItem()
    {
        // Only ids 1, 2 and 3 are known to the engine. StartedItems records which starts reached
        // it.
        mwe.Items.UnionWith(new[] { 1, 2, 3 });
        bool Start(CaptureCoreTormeraItem i) => Module1.StartItem(p, i);
        var queued = Item(Cat.CaptureCoreCategory_Download, 1, s: S.eWaitingQueue);
        Assert.True(Start(queued));
        Assert.Equal(S.eStarted, queued.GetDownloadingStatus());
        // An id the engine does not know returns false, but the status is still set to eStarted.
        var retry = Item(Cat.CaptureCoreCategory_Download, 9, s: S.eWaitingRetry);
        Assert.False(Start(retry));
        Assert.Equal(S.eStarted, retry.GetDownloadingStatus());
        Assert.True(Start(Item(Cat.CaptureCoreCategory_Download, 2, s: S.ePropagatedCanceled)));
        Assert.True(Start(Item(Cat.CaptureCoreCategory_Download, 3, s: S.eStarted)));
        // A waiting-processing item returns true and is marked processed. It never reaches the
        // engine, so StartedItems stays 1, 2, 3.
        var waiting = Item(Cat.CaptureCoreCategory_Download, 4, s: S.eWaitingProcessing);
        Assert.True(Start(waiting));
        Assert.Equal(S.STATE_PROCESSED_OK, waiting.GetDownloadingStatus());
        Assert.False(Start(Item(Cat.CaptureCoreCategory_Download, 1, s: S.STATE_PROCESSED_OK)));
        Assert.Equal(new[] { 1, 2, 3 }, mwe.StartedItems);
        mwe.StartedItems.Clear();
        Assert.True(Start(Item(Cat.CaptureCoreCategory_Upload, 2)));
        // Starting a capture item resets its elapsed seconds to 0.
        var capture = Item(Cat.CaptureCoreCategory_Capture, 3);
        capture.coreItem.ElapsedSeconds = 40;
        Assert.True(Start(capture));
        Assert.Equal(0, capture.coreItem.ElapsedSeconds);
        // CAPTURECORE_CATEGORY_ALL is never startable.
        Assert.False(Start(Item(Cat.CAPTURECORE_CATEGORY_ALL, 1)));
        Assert.Equal(new[] { 2, 3 }, mwe.StartedItems);
        NoEngine();
        // Without an engine the start fails, yet the status is still set to eStarted.
        var late = Item(Cat.CaptureCoreCategory_Download, 1, s: S.eWaitingQueue);
        Assert.False(Start(late) || Start(Item(Cat.CaptureCoreCategory_Capture, 1)));
        Assert.Equal(S.eStarted, late.GetDownloadingStatus());
    }

    [Fact]
    public void ItemRules()
    {
        // bak holds for id 5 before any item exists. Once the item is known, it fails if the item
        // has a user description or is in edit mode.
        Assert.True(Module1.bak(p, 5));
        var i = Item(Cat.CAPTURECORE_CATEGORY_AUDIO, 5);
        Module1.OnNewItem(p, i);
        Assert.True(Module1.bak(p, 5));
        i.coreItem.HasUserDescription = true;
        Assert.False(Module1.bak(p, 5));
        i.coreItem.HasUserDescription = false;
        i.coreItem.IsEditMode = true;
        Assert.False(Module1.bak(p, 5));

        Assert.False(Module1.HasNewItems(p));
        // This byte alone makes HasNewItems true. It reads false again once item 5 has started and
        // video item 6 arrives.
        b[304] = 1;
        Assert.True(Module1.HasNewItems(p));
        i.SetDownloadingStatus(S.eStarted);
        Module1.OnNewItem(p, Item(Cat.CAPTURECORE_CATEGORY_VIDEO, 6, true));
        Assert.False(Module1.HasNewItems(p));

        // A failed result always finishes the item. A done result finishes it only when FinalizeIt
        // is set.
        Assert.True(Module1.IsItemFinished(p, EOperationResult.OPERATIONRESULT_FAILED, i));
        Assert.False(Module1.IsItemFinished(p, EOperationResult.OPERATIONRESULT_DONE, i));
        i.FinalizeIt = true;
        Assert.True(Module1.IsItemFinished(p, EOperationResult.OPERATIONRESULT_DONE, i));

        foreach (Cat c in new[] { Cat.CAPTURECORE_CATEGORY_ALL, Cat.CAPTURECORE_CATEGORY_AUDIO, Cat.CAPTURECORE_CATEGORY_VIDEO, Cat.CAPTURECORE_CATEGORY_SPEECH })
        {
            // For every category, bbq and bbr are false unless the engine item is auto-recordable.
            Assert.False(Module1.bbq(p, Item(c)) || Module1.bbq(p, Item(c, video: true)) || Module1.bbr(p, c, true) || Module1.bbr(p, c, false));
            var auto = Item(c);
            auto.mweItem.Attribs.IsAutoRecordable = true;
            Assert.True(Module1.bbq(p, auto));
        }

        F? Offer(CaptureCoreTormeraItem item)
        {
            DialogAPI.Instance.Offered = null;
            Module1.bbu(p, item);
            // Every call sets the buy-now context and never offers with buy now, even when nothing
            // is offered.
            Assert.True(DialogAPI.Instance.CanShowBuyNowContext && !DialogAPI.Instance.OfferedWithBuyNow);
            return DialogAPI.Instance.Offered;
        }
        Assert.Equal(F.DOWNLOAD_FEATURE, Offer(Item(Cat.CAPTURECORE_CATEGORY_ALL, video: true)));
        Assert.Null(Offer(Item(Cat.CAPTURECORE_CATEGORY_ALL)));
        Assert.Null(Offer(Item(Cat.CAPTURECORE_CATEGORY_AUDIO)));
        Assert.Equal(F.WATCH_ENTIRE_VIDEO, Offer(Item(Cat.CAPTURECORE_CATEGORY_VIDEO)));
        Assert.Equal(F.NOT_AUTORECORD_FILE_FEATURE, Offer(Item(Cat.CAPTURECORE_CATEGORY_SPEECH)));
        // This byte, like a paid state, suppresses the offer.
        b[421] = 1;
        Assert.Null(Offer(Item(Cat.CAPTURECORE_CATEGORY_VIDEO)));
        b[421] = 0;
        DialogAPI.Instance.Paid = true;
        Assert.Null(Offer(Item(Cat.CAPTURECORE_CATEGORY_VIDEO)));

        var m = new Item { UrlNeedsResolving = true };
        // Direct download needs UrlNeedsResolving, no alternative formats and a non-video item.
        // The flag is copied into i, and the plain Item clears it again.
        Assert.True(Module1.CanDownloadDirectly(p, m, i) && i.coreItem.UrlNeedsResolving);
        m.AlternativeQualityFormatList.Add("hd");
        Assert.False(Module1.CanDownloadDirectly(p, m, i));
        Assert.False(Module1.CanDownloadDirectly(p, new Item { UrlNeedsResolving = true, IsVideo = true }, i));
        Assert.False(Module1.CanDownloadDirectly(p, new Item(), i) || i.coreItem.UrlNeedsResolving);

        // A direct URL counts only for non-video items.
        Assert.False(Module1.HasDirectDownloadUrl(p, i));
        i.coreItem.DownloadUrl = "http://host/a.mp3";
        Assert.True(Module1.HasDirectDownloadUrl(p, i));
        i.coreItem.IsVideo = true;
        Assert.False(Module1.HasDirectDownloadUrl(p, i));

        var list = (CHWndList*)(b + 484);
        var windows = (HWND__**)Native.Alloc(16);
        windows[0] = (HWND__*)5;
        windows[1] = (HWND__*)7;
        // _first and _last bound a half-open range, so the array of two handles spans [windows,
        // windows + 2).
        list->_first = windows;
        list->_last = windows + 2;
        Assert.True(Module1.IsKnownWindow(p, (HWND__*)7));
        Assert.False(Module1.IsKnownWindow(p, (HWND__*)6));
    }

    [Fact]
    public void Events()
    {
        CaptureCoreTormeraItem detected = null;
        StreamingProcessInfo created = null, destroyed = null;
        events.NewDetectedItem += x => detected = x;
        events.StreamingProcessCreated += x => created = x;
        events.StreamingProcessDestroyed += x => destroyed = x;
        var i = Item(Cat.CaptureCoreCategory_Capture, 8);
        Module1.OnNewDetectedItem(p, i);
        Assert.Same(i, detected);
        // The item is registered first so progress reports can find it. The report for id 9
        // matches nothing and is ignored.
        Module1.OnNewItem(p, i);
        Module1.OnProgressTimeReport(p, 8, 12);
        Module1.OnProgressTimeReport(p, 9, 30);
        Assert.Equal(12, i.coreItem.ElapsedSeconds);

        var info = new IMetaWebExListener.StreamingProcessInfo { ProcessId = 4, ProcessName = "player" };
        Module1.OnStreamingProcessCreated(p, info);
        Module1.OnStreamingProcessDestroyed(p, info);
        Assert.True(created.ProcessId == 4 && created.ProcessName == "player" && destroyed.ProcessId == 4);

        var session = (CCapturedTormeraSession*)(b + 288);
        session->_active = 1;
        Module1.OnRecordSoundcardFeatureStateChanged(p, Capture.FeatureState.FEATURESTATE_ENABLED);
        Assert.Equal(Capture.FeatureState.FEATURESTATE_ENABLED, events.featureStates.RecordSoundcardFeatureState);
        Module1.OnRecordSoundcardFeatureStateChanged(p, Capture.FeatureState.FEATURESTATE_DISABLED);
        // Disabling the soundcard feature deactivates the session only when the int at offset 24
        // is 1.
        Assert.Equal(1, session->_active);
        *(int*)(b + 24) = 1;
        Module1.OnRecordSoundcardFeatureStateChanged(p, Capture.FeatureState.FEATURESTATE_DISABLED);
        Assert.Equal(0, session->_active);

        // The screen-capture callbacks receive the block 4 bytes in, not p.
        var q = (CCaptureCore*)(b + 4);
        Module1.OnScreenCaptureEnabled(q);
        Assert.Equal(Capture.FeatureState.FEATURESTATE_ENABLED, events.featureStates.ScreenCaptureFeatureState);
        Module1.OnScreenCapturePartiallyEnabled(q);
        Assert.Equal(Capture.FeatureState.FEATURESTATE_PARTIALLY_ENABLED, events.featureStates.ScreenCaptureFeatureState);
        Module1.OnScreenCaptureDisabled(q, false);
        Assert.Equal(Capture.FeatureState.FEATURESTATE_DISABLED, events.featureStates.ScreenCaptureFeatureState);
        Assert.Null(DialogAPI.Instance.Offered);
        // With featureStates null, a disable with true still offers WATCH_ENTIRE_VIDEO, and the
        // soundcard change below must not throw.
        events.featureStates = null;
        Module1.OnScreenCaptureDisabled(q, true);
        Assert.Equal(F.WATCH_ENTIRE_VIDEO, DialogAPI.Instance.Offered);
        Module1.OnRecordSoundcardFeatureStateChanged(p, Capture.FeatureState.FEATURESTATE_ENABLED);
    }

    [Fact]
    public void Session()
    {
        // Three 4-byte CString slots hold artist, album and genre.
        byte* s = Native.Alloc(12);
        Native.Text(s, "Artist");
        Native.Text(s + 4, "Album");
        Native.Text(s + 8, "Genre");
        Module1.SetSessionTags(p, (ATL.CString*)s, (ATL.CString*)(s + 4), 2001, (ATL.CString*)(s + 8), 3, true);
        Module1.SetSessionTagsActive(p, true);
        var t = mwe.Tagging.Tags;
        Assert.True(t.Artist == "Artist" && t.Album == "Album" && t.Genre == "Genre" && t.Year == 2001 && t.TrackNumber == 3
            && t.AutoIncrementTrackNumber && mwe.Tagging.TagsActive);
        var tv = new ManagedInterfaces.TvSessionTags();
        Module1.SetTvSessionTags(p, tv);
        Assert.Same(tv, Module1.GetTvSessionTags((TvSessionTagsHandle*)(b + 532)));

        // ResetSession clears the text at 416, the flags at 420 and 421, the user session info,
        // the site hint and the TV tags.
        Native.Text(b + 416, "session");
        b[420] = b[421] = 1;
        Module1.SetSiteHint((SiteHintHandle*)(b + 424), new SiteHint());
        user.SetSessionInfo("old", true);
        Module1.ResetSession(p);
        Assert.True(Native.Text(b + 416) == "" && b[420] == 0 && b[421] == 0);
        Assert.True(user.SessionInfo == "" && !user.SessionActive);
        Assert.Null(Module1.GetSiteHint((SiteHintHandle*)(b + 424)));
        Assert.Null(Module1.GetTvSessionTags((TvSessionTagsHandle*)(b + 532)));
    }

    [Fact]
    public void MemoryAndStrings()
    {
        Assert.True(Module1.Allocate(0) == null);
        byte* w = Native.Alloc(24), n = Native.Alloc(24);
        *(void**)w = Module1.Allocate(22);
        *(int*)(w + 16) = 3;
        *(uint*)(w + 20) = 10;
        *(void**)n = Module1.Allocate(17);
        *(uint*)(n + 20) = 16;
        // Layout: data pointer at 0, length at 16, capacity at 20. Capacity 10 is beyond the
        // 8-char inline buffer, so Tidy frees it and returns to inline capacity 7 (16 bytes / 2 -
        // 1). The narrow string drops to 15.
        Module1.TidyWideString((std.WideStringValue*)w);
        Module1.TidyNarrowString((std.NarrowStringValue*)n);
        Assert.True(*(int*)(w + 16) == 0 && *(int*)(w + 20) == 7 && *(char*)w == 0);
        Assert.True(*(int*)(n + 20) == 15 && *n == 0);
        *(int*)(w + 16) = 2;
        *(char*)w = 'a';
        // An inline string is only truncated, and capacity stays 7.
        Module1.TidyWideString((std.WideStringValue*)w);
        Assert.True(*(int*)(w + 16) == 0 && *(int*)(w + 20) == 7 && *(char*)w == 0);

        int* count = (int*)Module1.Allocate(12);
        count[1] = 5;
        count[2] = 1;
        byte* sp = Native.Alloc(12), empty = Native.Alloc(12);
        *(int**)(sp + 4) = count;
        // Each of the four releases lowers the count at index 1 by one, from 5 to 1.
        Module1.ReleaseFileSharedPtr((boost.FileSharedPtr*)sp);
        Module1.ReleaseWideFileSharedPtr((boost.WideFileSharedPtr*)sp);
        Module1.ReleaseImageSharedPtr((boost.ImageSharedPtr*)sp);
        Module1.ReleaseTimerSharedPtr((boost.TimerSharedPtr*)sp);
        Assert.Equal(1, count[1]);
        // An empty pointer with no count block is released without effect.
        Module1.ReleaseSharedCount((boost.detail.shared_count*)(empty + 4));
        Module1.ReleaseFileSharedPtr((boost.FileSharedPtr*)empty);

        int* pair = (int*)Native.Alloc(16);
        pair[0] = 1; pair[1] = 2; pair[2] = 3; pair[3] = 4;
        Module1.SwapPair((std.HandleVector*)pair, (std.HandleVector*)(pair + 2));
        Assert.Equal(new[] { 3, 4, 1, 2 }, new[] { pair[0], pair[1], pair[2], pair[3] });
        // Swapping an entry with itself leaves it unchanged.
        Module1.SwapPair((std.HandleVector*)pair, (std.HandleVector*)pair);
        Assert.Equal(3, pair[0]);
    }

    [Fact]
    public void Rest()
    {
        var link = new AudioLinkParams { Url = "http://host/a" };
        Module1.DownloadAudioLink(p, link);
        Assert.Same(link, Assert.Single(mwe.AudioLinks));
        mwe.Items.Add(1);
        Module1.ClearCache(p);
        Assert.Empty(mwe.Items);
        config.ActiveTagPollingBroken = true;
        Assert.True(Module1.IsActiveTagPollingBroken(p));
        Assert.Same(fingerprint, Module1.GetFingerprintService(p));
        Assert.Same(joiner, Module1.GetAdaptiveStreamingJoiner(p));
        var c = new Service();
        Module1.SetComponent(p, c);
        Assert.Same(c, Module1.GetComponent((ComponentHandle*)(b + 536)));
        Module1.SetMetaWebExConfig((MetaWebExConfigHandle*)(b + 412), null);
        // With the config handle cleared, the polling flag reads false.
        Assert.False(Module1.IsActiveTagPollingBroken(p));
        // Without an engine, the link and the cache clear are ignored, so the earlier link stays.
        NoEngine();
        Module1.DownloadAudioLink(p, link);
        Module1.ClearCache(p);
        Assert.Single(mwe.AudioLinks);
    }
}
