internal partial class Module1
{
    /// <summary>
    /// Stores only the reset interface pointer and returns the same address it was given, so it can
    /// be used in place on memory the caller already owns.
    /// </summary>
    internal unsafe static CPlaybackDeviceResolver* ConstructPlaybackDeviceResolver(CPlaybackDeviceResolver* p, IHsdDefaultPlaybackDeviceReseter* pHsdReseter)
    {
        p->_pHsdReseter = pHsdReseter;
        return p;
    }
    internal unsafe static void DestroyPlaybackDeviceResolver(CPlaybackDeviceResolver* p)
    {
    }
    internal unsafe static void DestroyWideStringBuffer(std.WideString._Bxty* p)
    {
    }
    internal unsafe static void DestroyContainerBase(std.ContainerBase* p)
    {
    }
    internal unsafe static void DestroyWideCharPointer(char** _Obj)
    {
    }
    /// <summary>
    /// Reverses AllocateManuallyVectorAligned for a block about to be freed. The byte count is
    /// grown by the same 35 bytes of padding so the release size matches what was requested. The
    /// pointer is moved back to the raw start address saved in the word just before it. If that
    /// saved address is not 4 to 35 bytes below the pointer, the block cannot have come from the
    /// aligned allocator, and the invalid-parameter handler is called, which does not return.
    /// </summary>
    internal unsafe static void AdjustManuallyVectorAligned(void** _Ptr, uint* _Bytes)
    {
        *_Bytes = *_Bytes + 35;
        uint* alignedPointer = (uint*)*_Ptr;
        uint containerAddress = alignedPointer[-1];
        // Example: raw block at 0x1004 gives aligned pointer 0x1020, so the back shift is 0x1C
        // (28), which lies inside the accepted range.
        uint backShift = (uint)*_Ptr - containerAddress;
        if (!(backShift >= 4u && backShift <= 35u))
        {
            _invalid_parameter_noinfo_noreturn();
        }
        *_Ptr = (void*)containerAddress;
    }
    /// <summary>
    /// Empties a wide string and frees its heap buffer if it has one. A value of 8 or more at
    /// offset 20 means the first word is a heap pointer with room for that many characters plus a
    /// terminator, released as (value + 1) * 2 bytes. Afterwards the length at offset 16 is 0, the
    /// word at offset 20 is 7, and the first character is a terminator, which is the empty inline
    /// state.
    /// </summary>
    internal unsafe static void TidyWideString(std.WideStringValue* p)
    {
        if (*(uint*)((nint)p + 20) >= 8u)
        {
            char* buffer = *(char**)p;
            DestroyWideCharPointer((char**)p);
            // Example: a value of 15 at offset 20 releases 16 characters, which is 32 bytes.
            uint characters = *(uint*)((nint)p + 20) + 1;
            Deallocate((void*)buffer, characters * 2u);
        }
        *(int*)((nint)p + 16) = 0;
        *(int*)((nint)p + 20) = 7;
        *(char*)((nint)p + 0) = '\0';
    }
    internal unsafe static void delete(void* A_0, void* A_1, ClrPlacement.__clr_placement_new_t A_2) { }
    /// <summary>
    /// Reserves 35 extra bytes so the returned pointer can be rounded up to a 32-byte boundary,
    /// with at least 4 bytes left below it to hold the raw address that AdjustManuallyVectorAligned
    /// reads back.
    /// </summary>
    internal unsafe static void* AllocateManuallyVectorAligned(uint _Bytes)
    {
        uint paddedBytes = _Bytes + 35;
        // Unsigned addition wraps when _Bytes is above 0xFFFFFFDC. The sum then comes out no
        // larger than the input, and the request is rejected as a bad array length.
        if (paddedBytes <= _Bytes)
        {
            ThrowBadArrayNewLength();
        }
        uint rawAddress = (uint)@new(paddedBytes);
        if (rawAddress == 0)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        // Adding 35 and clearing the low five bits gives the first 32-byte boundary that is at
        // least 4 bytes past rawAddress. Example: 0x1004 + 35 = 0x1027, and masking gives 0x1020.
        // The gap is therefore always between 4 and 35 bytes.
        void* result = (void*)((rawAddress + 35) & 4294967264u);
        *(uint*)((nint)result - 4) = rawAddress;
        return result;
    }
    /// <summary>
    /// Requests of 4096 bytes or more take the padded 32-byte-aligned path, smaller nonzero
    /// requests use plain new, and a zero-byte request returns null without allocating.
    /// </summary>
    internal unsafe static void* Allocate(uint _Bytes)
    {
        void* result;
        if(_Bytes >= 4096u) {
            result = AllocateManuallyVectorAligned(_Bytes);
        } else if(_Bytes != 0u) {
            result = @new(_Bytes);
        } else {
            result = null;
        }
        return result;
    }
    internal unsafe static void CopyNarrowCharPointer(sbyte** _Obj, sbyte** _Val)
    {
        *_Obj = *_Val;
    }
    internal unsafe static void DestroyNarrowCharPointer(sbyte** _Obj)
    {
    }
    /// <summary>
    /// Does the same as TidyWideString for single-byte strings. A value of 16 or more at offset 20
    /// marks a heap buffer of (value + 1) bytes. The reset writes 15 at offset 20, 0 as the length
    /// at offset 16, and a terminator at the start.
    /// </summary>
    internal unsafe static void TidyNarrowString(std.NarrowStringValue* p)
    {
        if (*(uint*)((nint)p + 20) >= 16u)
        {
            sbyte* buffer = *(sbyte**)p;
            DestroyNarrowCharPointer((sbyte**)p);
            uint bytes = *(uint*)((nint)p + 20) + 1;
            Deallocate((void*)buffer, bytes);
        }
        *(int*)((nint)p + 16) = 0;
        *(int*)((nint)p + 20) = 15;
        *(sbyte*)((nint)p + 0) = 0;
    }
    internal unsafe static void DestroyNarrowStringBuffer(std.NarrowString._Bxty* p)
    {
    }
    internal unsafe static void DestroyContainer(std.Container* p)
    {
    }
    /// <summary>
    /// An empty shared count holds a null control pointer, and then nothing is released. Otherwise
    /// the control block is handed to ReleaseCounter.
    /// </summary>
    internal unsafe static void ReleaseSharedCount(boost.detail.shared_count* p)
    {
        if (*(void**)p != null)
        {
            ReleaseCounter(*(void**)p);
        }
    }
    /// <summary>
    /// The audio-core slot at offset 12 must already hold a GCHandle, because AssignAudioCore only
    /// retargets an existing handle and does not allocate one.
    /// </summary>
    internal unsafe static void ConstructSystemDefaultPlaybackDevice(CTormeraSystemDefaultPlaybackDevice* p, ITormeraManager* pTormeraManager, MetaWebEx.IAudioCore audioCore)
    {
        p->_pTormeraManager = pTormeraManager;
        AssignAudioCore((AudioCoreHandle*)((nint)p + 12), audioCore);
    }
    internal unsafe static void DestroyFormatString(CFormatString* p)
    {
        DestroyFormatStringBase((ATL.FormatStringBase*)p);
    }
    /// <summary>
    /// Reads back the managed object stored in the GCHandle whose value sits in the first word of
    /// the slot. The result is null if the handle was allocated but never assigned.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static MetaWebEx.IAudioCore GetAudioCore(AudioCoreHandle* p)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(void**)p);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (MetaWebEx.IAudioCore)handle.Target;
    }
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static MetaWebEx.IAudioCore GetAudioCoreConst(AudioCoreHandle* p)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(void**)p);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (MetaWebEx.IAudioCore)handle.Target;
    }
    /// <summary>
    /// Changes the target of the handle already stored in the slot, so ConstructAudioCoreHandle has
    /// to run first on this slot. The same handle value stays in the slot and is returned through p
    /// so calls can be chained.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static AudioCoreHandle* AssignAudioCore(AudioCoreHandle* p, MetaWebEx.IAudioCore t)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(void**)p);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = t;
        return p;
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static void FreeAudioCoreHandle(AudioCoreHandle* p)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(void**)p);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *(void**)p = null;
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static AudioCoreHandle* ConstructAudioCoreHandle(AudioCoreHandle* p)
    {
        // A normal (not pinned) handle with a null target is created up front. Later assignments
        // can then swap the target without reallocating, and the native struct can refer to a
        // managed object it cannot hold directly.
        System.IntPtr handlePointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)p = handlePointer.ToPointer();
        return p;
    }
    internal unsafe static void CopyWideCharPointer(char** _Obj, char** _Val)
    {
        *_Obj = *_Val;
    }
    /// <summary>
    /// Stores the audio core in the handle slot at offset 4, which must already have been
    /// constructed for the same reason as in ConstructSystemDefaultPlaybackDevice.
    /// </summary>
    internal unsafe static void ConstructSystemPlaybackDeviceEnabler(CTormeraSystemPlaybackDeviceEnabler* p, MetaWebEx.IAudioCore audioCore)
    {
        AssignAudioCore((AudioCoreHandle*)((nint)p + 4), audioCore);
    }
    /// <summary>
    /// The order matters. The features validator is written to its slot at offset 404 before the
    /// license checker at offset 224 is initialised, because that call reads the validator back out
    /// of the same slot. The post-processing queue goes into the slot at offset 400, and the
    /// manager pointer is stored as-is.
    /// </summary>
    internal unsafe static void InitCaptureCore(CCaptureCore* p, ManagedInterfaces.IFeaturesValidator featuresValidator, PostProcessing.IPostProcessing postProcessingQueue, ITormeraManager* pTormeraManager)
    {
        SetFeaturesValidator((FeaturesValidatorHandle*)((nint)p + 404), featuresValidator);
        SetPostProcessing((PostProcessingHandle*)((nint)p + 400), postProcessingQueue);
        p->m_pTormeraManager = pTormeraManager;
        GetLicenseChecker((gc*)((nint)p + 224)).Init(GetFeaturesValidator((FeaturesValidatorHandle*)((nint)p + 404)));
    }
    /// <summary>
    /// The shared count lives 4 bytes into the smart pointer, after the stored object pointer. Only
    /// a non-null count is released.
    /// </summary>
    internal unsafe static void ReleaseFileSharedPtr(boost.FileSharedPtr* p)
    {
        boost.detail.shared_count* _px = (boost.detail.shared_count*)((nint)p + 4);
        if (*(void**)_px != null)
        {
            ReleaseCounter(*(void**)_px);
        }
    }
    internal unsafe static void ReleaseWideFileSharedPtr(boost.WideFileSharedPtr* p)
    {
        boost.detail.shared_count* _px = (boost.detail.shared_count*)((nint)p + 4);
        if (*(void**)_px != null)
        {
            ReleaseCounter(*(void**)_px);
        }
    }
    internal unsafe static void SetListener(CCaptureCore* p, ICaptureCoreListener* pListener)
    {
        p->_pListener = pListener;
    }
    /// <summary>
    /// Does nothing unless a MetaWebEx instance is present. With one present, components are
    /// finalised and the stop notification is raised even when the chosen feature was missing or
    /// not running. For video, the mute flag and volume saved on the core are pushed back onto the
    /// feature, and the saved values are reset to unmuted and 50.
    /// </summary>
    internal unsafe static void StopFeature(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVideo)
    {
        MetaWebEx.IFeature feature = null;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            feature = GetFeature(p, isVideo);
            if (feature != null && feature.IsStarted())
            {
                feature.Stop();
                if (isVideo)
                {
                    // The saved flag is applied before it is cleared, so the feature gets the
                    // value that was held before this stop.
                    feature.IsMuted = p->is_mute_on != 0;
                    p->is_mute_on = 0;
                    feature.VolumeLevel = p->m_volume_backup;
                    p->m_volume_backup = 50;
                }
            }
            FinalizeComponents(p);
            OnFeatureStopped(p);
        }
    }
    /// <summary>
    /// Leaves the state unchanged when no feature exists for the requested kind.
    /// </summary>
    internal unsafe static void SetFeatureMuted(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVideo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        MetaWebEx.IFeature feature = GetFeature(p, isVideo);
        if (feature != null)
        {
            feature.IsMuted = value;
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsFeatureMuted(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVideo)
    {
        MetaWebEx.IFeature feature = GetFeature(p, isVideo);
        if (feature != null)
        {
            return feature.IsMuted;
        }
        return false;
    }
    internal unsafe static void SetFeatureVolume(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVideo, int value)
    {
        MetaWebEx.IFeature feature = GetFeature(p, isVideo);
        if (feature != null)
        {
            feature.VolumeLevel = value;
        }
    }
    /// <summary>
    /// With no feature, this returns 50, which is the same neutral level StopFeature writes back
    /// into the volume backup.
    /// </summary>
    internal unsafe static int GetFeatureVolume(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVideo)
    {
        MetaWebEx.IFeature feature = GetFeature(p, isVideo);
        if (feature == null)
        {
            return 50;
        }
        return feature.VolumeLevel;
    }
    /// <summary>
    /// Returns null when no MetaWebEx instance is present. Otherwise it returns the web-link
    /// categories from its site metadata.
    /// </summary>
    internal unsafe static MetaWebEx.SourcesByCategory GetWebLinks(CCaptureCore* p)
    {
        MetaWebEx.SourcesByCategory result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).SiteMetadata.WebLinks;
        }
        else
        {
            result = null;
        }
        return result;
    }
    /// <summary>
    /// The flag picks the video or audio site hints from the same metadata object. Without
    /// MetaWebEx, the result is null for both.
    /// </summary>
    internal unsafe static MetaWebEx.SiteHints GetSiteHints(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVideo)
    {
        MetaWebEx.SiteHints result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            if (isVideo)
            {
                result = GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).SiteMetadata.VideoSiteHints;
            }
            else
            {
                result = GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).SiteMetadata.AudioSiteHints;
            }
        }
        else
        {
            result = null;
        }
        return result;
    }
    internal unsafe static MetaWebEx.SiteHints GetAudioSiteHints(CCaptureCore* p)
    {
        MetaWebEx.SiteHints result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).SiteMetadata.AudioSiteHints;
        }
        else
        {
            result = null;
        }
        return result;
    }
    internal unsafe static MetaWebEx.SiteHints GetVideoSiteHints(CCaptureCore* p)
    {
        MetaWebEx.SiteHints result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).SiteMetadata.VideoSiteHints;
        }
        else
        {
            result = null;
        }
        return result;
    }
    internal unsafe static MetaWebEx.SiteHints GetCustomRecordingModesSiteHints(CCaptureCore* p)
    {
        MetaWebEx.SiteHints result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).SiteMetadata.CustomRecordingModesSiteHints;
        }
        else
        {
            result = null;
        }
        return result;
    }
    /// <summary>
    /// The returned list comes from a static member of SiteMetadata, not from the instance fetched
    /// just above. The presence check only decides between that list and null.
    /// </summary>
    internal unsafe static System.Collections.Generic.IList<string> GetKnownBrowserNames(CCaptureCore* p)
    {
        System.Collections.Generic.IList<string> result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            var siteMetadata = GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).SiteMetadata;
            result = MetaWebEx.SiteMetadata.KnownBrowserNames;
        }
        else
        {
            result = null;
        }
        return result;
    }
    internal unsafe static MetaWebEx.IDomainRecognizer GetDomainRecognizer(CCaptureCore* p)
    {
        MetaWebEx.IDomainRecognizer result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).DomainRecognizer;
        }
        else
        {
            result = null;
        }
        return result;
    }
    /// <summary>
    /// Each call builds a new interface loader and asks it for the monitor factory. If the factory
    /// cannot be loaded, the result is null instead of an exception, so callers must check for
    /// null.
    /// </summary>
    internal unsafe static MetaWebEx.IBrowsersUrlsMonitor CreateBrowsersUrlsMonitor(CCaptureCore* p)
    {
        MetaWebEx.IBrowsersUrlsMonitorFactory browsersUrlsMonitorFactory = null;
        MetaWebEx.IBrowsersUrlsMonitor result = null;
        MetaWebExInterfaceLoader metaWebExInterfaceLoader = new MetaWebExInterfaceLoader();
        browsersUrlsMonitorFactory = metaWebExInterfaceLoader.LoadInterface<MetaWebEx.IBrowsersUrlsMonitorFactory>();
        if (browsersUrlsMonitorFactory != null)
        {
            result = browsersUrlsMonitorFactory.CreateBrowsersUrlsMonitor();
        }
        return result;
    }
    internal unsafe static MetaWebEx.IOpenedSourcesMonitor CreateOpenedSourcesMonitor(CCaptureCore* p)
    {
        MetaWebEx.IOpenedSourcesMonitorFactory openedSourcesMonitorFactory = null;
        MetaWebEx.IOpenedSourcesMonitor result = null;
        MetaWebExInterfaceLoader metaWebExInterfaceLoader = new MetaWebExInterfaceLoader();
        openedSourcesMonitorFactory = metaWebExInterfaceLoader.LoadInterface<MetaWebEx.IOpenedSourcesMonitorFactory>();
        if (openedSourcesMonitorFactory != null)
        {
            result = openedSourcesMonitorFactory.CreateOpenedSourcesMonitor();
        }
        return result;
    }
    /// <summary>
    /// Wraps the detector made by the loaded factory in a managed adapter, after the creation
    /// parameters are translated by the adapter's converter. The result is null when the factory
    /// cannot be loaded.
    /// </summary>
    internal unsafe static Capture.IRecommendedRecordingSpeedDetector CreateRecommendedRecordingSpeedDetector(CCaptureCore* p, Capture.RecordingSpeedDetectorCreationParams @params)
    {
        MetaWebEx.IRecommendedRecordingSpeedFactory recommendedRecordingSpeedFactory = null;
        Capture.IRecommendedRecordingSpeedDetector result;
        CaptureCore.RecommendedRecordingSpeedDetectorManaged recommendedRecordingSpeedDetectorManaged;
        MetaWebExInterfaceLoader metaWebExInterfaceLoader = null;
        metaWebExInterfaceLoader = new MetaWebExInterfaceLoader();
        recommendedRecordingSpeedFactory = metaWebExInterfaceLoader.LoadInterface<MetaWebEx.IRecommendedRecordingSpeedFactory>();
        if (recommendedRecordingSpeedFactory == null)
        {
            result = null;
        }
        else
        {
            recommendedRecordingSpeedDetectorManaged = new CaptureCore.RecommendedRecordingSpeedDetectorManaged(recommendedRecordingSpeedFactory.CreateRecommendedSpeedDetector(CaptureCore.RecommendedRecordingSpeedDetectorManaged.CreationParamsConverter(@params)));
            result = recommendedRecordingSpeedDetectorManaged;
        }
        return result;
    }
    /// <summary>
    /// Follows the same load-then-create pattern as the other factory helpers and yields null when
    /// the recorder factory is unavailable.
    /// </summary>
    internal unsafe static MetaWebEx.IUrlListRecorder CreateUrlListRecorder(CCaptureCore* p)
    {
        MetaWebEx.IUrlListRecorderFactory urlListRecorderFactory = null;
        MetaWebEx.IUrlListRecorder result = null;
        MetaWebExInterfaceLoader metaWebExInterfaceLoader = new MetaWebExInterfaceLoader();
        urlListRecorderFactory = metaWebExInterfaceLoader.LoadInterface<MetaWebEx.IUrlListRecorderFactory>();
        if (urlListRecorderFactory != null)
        {
            result = urlListRecorderFactory.CreateUrlListRecorder();
        }
        return result;
    }
    internal unsafe static MetaWebEx.IDisplayResolutionManager CreateDisplayResolutionManager(CCaptureCore* p)
    {
        MetaWebEx.IDisplayResolutionManagerFactory displayResolutionManagerFactory = null;
        MetaWebEx.IDisplayResolutionManager result = null;
        MetaWebExInterfaceLoader metaWebExInterfaceLoader = new MetaWebExInterfaceLoader();
        displayResolutionManagerFactory = metaWebExInterfaceLoader.LoadInterface<MetaWebEx.IDisplayResolutionManagerFactory>();
        if (displayResolutionManagerFactory != null)
        {
            result = displayResolutionManagerFactory.CreateDisplayResolutionManager();
        }
        return result;
    }
    /// <summary>
    /// Returns the address of the ignore-list object embedded at offset 428 of the capture core. It
    /// is not a stored pointer, so its lifetime is that of the core.
    /// </summary>
    internal unsafe static INetSnifferUrlIgnoreList* GetUrlIgnoreList(CCaptureCore* p)
    {
        return (INetSnifferUrlIgnoreList*)((nint)p + 428);
    }
    /// <summary>
    /// The byte at offset 264 marks the components as initialised. It is cleared even when the
    /// component handle is empty, so repeated calls after the first do nothing.
    /// </summary>
    internal unsafe static void FinalizeComponents(CCaptureCore* p)
    {
        if (*(byte*)((nint)p + 264) != 0)
        {
            if (AccessComponent((ComponentHandle*)((nint)p + 536)) != null)
            {
                GetComponent((ComponentHandle*)((nint)p + 536)).FinalizeCO();
            }
            *(sbyte*)((nint)p + 264) = 0;
        }
    }
    /// <summary>
    /// Reads the average level from the stream-recorder-with-tagging feature. It returns 0 when no
    /// MetaWebEx instance is present.
    /// </summary>
    internal unsafe static double GetAvgVolumeLevel(CCaptureCore* p)
    {
        double result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).GetAvgVolumeLevel();
        }
        else
        {
            result = 0d;
        }
        return result;
    }
    /// <summary>
    /// Does the same as the parameterless overload but asks about a single streaming process, with
    /// 0 again used when MetaWebEx is absent.
    /// </summary>
    internal unsafe static double GetAvgVolumeLevel(CCaptureCore* p, int streamingProcessId)
    {
        double result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).GetAvgVolumeLevel(streamingProcessId);
        }
        else
        {
            result = 0d;
        }
        return result;
    }
    /// <summary>
    /// Reports false when MetaWebEx is absent, so "no engine" cannot be told apart from "engine
    /// idle".
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsRecording(CCaptureCore* p)
    {
        bool result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).IsRecording();
        }
        else
        {
            result = false;
        }
        return result;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsRecording(CCaptureCore* p, int streamingProcessId)
    {
        bool result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).IsRecording(streamingProcessId);
        }
        else
        {
            result = false;
        }
        return result;
    }
    /// <summary>
    /// The master mute is set first, and then the same value is applied to the feature for the mode
    /// flag at offset 217, if it exists. Nothing changes when MetaWebEx is missing.
    /// </summary>
    internal unsafe static void SetMute(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        MetaWebEx.IFeature feature = null;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            SetMasterMute(value);
            feature = GetFeatureForMode(p, *(byte*)((nint)p + 217) != 0);
            if (feature != null)
            {
                feature.IsMuted = value;
            }
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsMute(CCaptureCore* p)
    {
        return GetMasterMute();
    }
    /// <summary>
    /// Follows SetMute's pattern: the master volume is set first, then the feature chosen by the
    /// mode flag at offset 217 gets the same level. Nothing happens without MetaWebEx.
    /// </summary>
    internal unsafe static void SetVolume(CCaptureCore* p, int value)
    {
        MetaWebEx.IFeature feature = null;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            SetMasterVolume(value);
            feature = GetFeatureForMode(p, *(byte*)((nint)p + 217) != 0);
            if (feature != null)
            {
                feature.VolumeLevel = value;
            }
        }
    }
    /// <summary>
    /// Like IsMute, this returns the master value and never the per-feature level.
    /// </summary>
    internal unsafe static int GetVolume(CCaptureCore* p)
    {
        return GetMasterVolume();
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsHooking(CCaptureCore* p)
    {
        bool result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).IsHooking;
        }
        else
        {
            result = false;
        }
        return result;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsHighSpeedHooking(CCaptureCore* p)
    {
        bool result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).IsHighSpeedHooking;
        }
        else
        {
            result = false;
        }
        return result;
    }
    /// <summary>
    /// Writes the flag through the stream recorder feature. Without MetaWebEx the call is silently
    /// ignored.
    /// </summary>
    internal unsafe static void SetHighSpeedHooking(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).IsHighSpeedHooking = value;
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsOptimizedForAudiobooks(CCaptureCore* p)
    {
        bool result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).IsOptimizedForAudiobooks;
        }
        else
        {
            result = false;
        }
        return result;
    }
    internal unsafe static void SetOptimizedForAudiobooks(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).IsOptimizedForAudiobooks = value;
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsStudioQualityRecording(CCaptureCore* p)
    {
        bool result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).IsStudioQualityRecording;
        }
        else
        {
            result = false;
        }
        return result;
    }
    internal unsafe static void SetStudioQualityRecording(CCaptureCore* p, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).IsStudioQualityRecording = value;
        }
    }
    /// <summary>
    /// Returns null when MetaWebEx is absent, so callers must handle a missing speed as well as a
    /// real one.
    /// </summary>
    internal unsafe static MetaWebEx.RecordingSpeed GetCurrentRecordingSpeed(CCaptureCore* p)
    {
        MetaWebEx.RecordingSpeed result;
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            result = ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).CurrentRecordingSpeed;
        }
        else
        {
            result = null;
        }
        return result;
    }
    internal unsafe static void SetCurrentRecordingSpeed(CCaptureCore* p, MetaWebEx.RecordingSpeed value)
    {
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            ((MetaWebEx.IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StreamRecorderWithTaggingFeature).CurrentRecordingSpeed = value;
        }
    }
    /// <summary>
    /// Dispatches on the item's category. Capture items are reset before starting, and upload items
    /// start directly. Download items depend on their post-processing state: queued, cancelled or
    /// retrying items are marked started and then started, items already started are started again,
    /// and items waiting for processing export their downloaded file. Unknown categories and states
    /// return false. Each start call is short-circuited to false when MetaWebEx is absent.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool StartItem(CCaptureCore* p, CaptureCore.CaptureCoreTormeraItem item)
    {
        bool result;
        switch (item.Category)
        {
            case CaptureCoreCategory.CaptureCoreCategory_Download:
                switch (item.GetDownloadingStatus())
                {
                    case IPostProcessingQueue.CJob.eStates.eWaitingQueue:
                    case IPostProcessingQueue.CJob.eStates.ePropagatedCanceled:
                    case IPostProcessingQueue.CJob.eStates.eWaitingRetry:
                        // The status changes to started before the MetaWebEx check, so it stays
                        // changed even when the start call is skipped or fails.
                        item.SetDownloadingStatus(IPostProcessingQueue.CJob.eStates.eStarted);
                        result = AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null
                            && GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StartItem(item.coreItem.MetaWebId);
                        break;
                    case IPostProcessingQueue.CJob.eStates.eStarted:
                        result = AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null
                            && GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StartItem(item.coreItem.MetaWebId);
                        break;
                    case IPostProcessingQueue.CJob.eStates.eWaitingProcessing:
                        result = item.ExportDownloadedFile();
                        break;
                    default:
                        result = false;
                        break;
                }
                break;
            case CaptureCoreCategory.CaptureCoreCategory_Upload:
                result = AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null
                    && GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StartItem(item.coreItem.MetaWebId);
                break;
            case CaptureCoreCategory.CaptureCoreCategory_Capture:
                // The core item is reset before the start request, so a restarted capture does not
                // carry state over from an earlier run.
                item.coreItem.Reset();
                result = AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null
                    && GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).StartItem(item.coreItem.MetaWebId);
                break;
            default:
                result = false;
                break;
        }
        return result;
    }
    internal unsafe static ManagedInterfaces.IAdaptiveStreamingJoiner GetAdaptiveStreamingJoiner(CCaptureCore* p)
    {
        return GetAdaptiveStreamingJoiner((AdaptiveStreamingJoinerHandle*)((nint)p + 408));
    }
    /// <summary>
    /// Gives the address of the hook engine embedded at offset 436, not a separately allocated
    /// object.
    /// </summary>
    internal unsafe static IHookEngine* GetHookEngine(CCaptureCore* p)
    {
        return (IHookEngine*)((nint)p + 436);
    }
    internal unsafe static CaptureCore.IFingerprintService GetFingerprintService(CCaptureCore* p)
    {
        return GetFingerprintService((FingerprintServiceHandle*)((nint)p + 528));
    }
    internal unsafe static void ReleaseImageSharedPtr(boost.ImageSharedPtr* p)
    {
        boost.detail.shared_count* _px = (boost.detail.shared_count*)((nint)p + 4);
        if (*(void**)_px != null)
        {
            ReleaseCounter(*(void**)_px);
        }
    }
    internal unsafe static void ReleaseTimerSharedPtr(boost.TimerSharedPtr* p)
    {
        boost.detail.shared_count* _px = (boost.detail.shared_count*)((nint)p + 4);
        if (*(void**)_px != null)
        {
            ReleaseCounter(*(void**)_px);
        }
    }
    /// <summary>
    /// The request is dropped silently when no MetaWebEx instance is present.
    /// </summary>
    internal unsafe static void DownloadAudioLink(CCaptureCore* p, MetaWebEx.AudioLinkParams @params)
    {
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).DownloadAudioLink(@params);
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsKnownWindow(CCaptureCore* p, HWND__* hwnd)
    {
        return ContainsWindow((CHWndList*)((nint)p + 484), hwnd);
    }
    internal unsafe static void ClearCache(CCaptureCore* p)
    {
        if (AccessMetaWebEx((MetaWebExHandle*)((nint)p + 12)) != null)
        {
            GetMetaWebEx((MetaWebExHandle*)((nint)p + 12)).ClearCache();
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsActiveTagPollingBroken(CCaptureCore* p)
    {
        bool activeTagPollingBroken;
        if (AccessMetaWebExConfig((MetaWebExConfigHandle*)((nint)p + 412)) != null)
        {
            activeTagPollingBroken = GetMetaWebExConfig((MetaWebExConfigHandle*)((nint)p + 412)).ActiveTagPollingBroken;
        }
        else
        {
            activeTagPollingBroken = false;
        }
        return activeTagPollingBroken;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool CanDownloadDirectly(CCaptureCore* p, MetaWebEx.Item mweItem, CaptureCore.CaptureCoreTormeraItem item)
    {
        System.Reflection.PropertyInfo property = null;
        try
        {
            System.Type type = mweItem.GetType();
            property = type.GetProperty("UrlNeedsResolving");
            CaptureCore.CaptureCoreItem coreItem = item.coreItem;
            // The copy happens before the test, so the core item is updated even when the method
            // goes on to return false.
            coreItem.UrlNeedsResolving = (bool)property.GetValue(mweItem);
            if (!mweItem.IsVideo && item.coreItem.UrlNeedsResolving && mweItem.AlternativeQualityFormatList.Count == 0)
            {
                return true;
            }
        }
        catch (System.Exception)
        {
        }
        return false;
    }
    /// <summary>
    /// Forwards the item to the managed capture core held in the handle at offset 396.
    /// </summary>
    internal unsafe static void OnNewDetectedItem(CCaptureCore* p, CaptureCore.CaptureCoreTormeraItem item)
    {
        GetCaptureCore((CaptureCoreHandle*)((nint)p + 396)).OnNewDetectedItem(item);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool HasDirectDownloadUrl(CCaptureCore* p, CaptureCore.CaptureCoreTormeraItem item)
    {
        bool result;
        if (!string.IsNullOrEmpty(item.coreItem.DownloadUrl) && !item.coreItem.IsVideo)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }
    /// <summary>
    /// Looks up the item by id in the managed capture core. Ids with no matching item are ignored
    /// and do not raise an error.
    /// </summary>
    internal unsafe static void OnProgressTimeReport(CCaptureCore* p, int id, int elapsedSeconds)
    {
        CaptureCore.CaptureCoreTormeraItem captureCoreTormeraItem = GetCaptureCore((CaptureCoreHandle*)((nint)p + 396)).GetItem(id);
        if (captureCoreTormeraItem != null)
        {
            captureCoreTormeraItem.OnProgressTimeReport(elapsedSeconds);
        }
    }
}
