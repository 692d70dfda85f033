/*
 * Connects a native capture-core object, reached through a raw CCaptureCore pointer, to the
 * managed objects it holds at fixed byte offsets. Most methods add an offset to the pointer, fetch
 * the managed object behind that slot and forward the call. The capture core sits at 396 and the
 * MetaWebEx object at 12; other methods read single flag bytes in place. The lower half repeats
 * one Alloc/Get/Access/Set/Free helper set per managed type, each storing a GCHandle as a 32-bit
 * int in the slot's first four bytes. A slot's lifetime runs Alloc first, then any number of Set
 * and Get calls, then Free, which zeroes the slot.
 */
using MetaWebEx;
using System;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime;

internal unsafe partial class Module1
{

    /// <summary>
    /// Looks the id up in the capture core at offset 396. A missing item yields true, an item in
    /// edit mode yields false, and any other item yields true only when it has no user description.
    /// </summary>
    internal static bool bak(CCaptureCore* p, int id)
    {
        CaptureCore.CaptureCoreTormeraItem item = GetCaptureCore((CaptureCoreHandle*)((byte*)p + 396)).GetItem(id);
        if (item == null)
            return true;

        if (item.coreItem.IsEditMode)
            return false;

        return !item.coreItem.HasUserDescription;
    }


    /// <summary>
    /// Converts the listener's process info into the capture core's own type before forwarding it;
    /// the destroyed callback below follows the same two steps.
    /// </summary>
    internal static void OnStreamingProcessCreated(CCaptureCore* p, IMetaWebExListener.StreamingProcessInfo processInfo)
    {
        CaptureCore.StreamingProcessInfo spInfo = ToStreamingProcessInfo(processInfo);
        GetCaptureCore((CaptureCoreHandle*)((byte*)p + 396)).OnStreamingProcessCreated(spInfo);
    }

    internal static void OnStreamingProcessDestroyed(CCaptureCore* p, IMetaWebExListener.StreamingProcessInfo processInfo)
    {
        CaptureCore.StreamingProcessInfo spInfo = ToStreamingProcessInfo(processInfo);
        GetCaptureCore((CaptureCoreHandle*)((byte*)p + 396)).OnStreamingProcessDestroyed(spInfo);
    }

    internal static void OnRecordSoundcardFeatureStateChanged(CCaptureCore* p, Capture.FeatureState state)
    {
        // featureStates may be null, so the new state is stored only when it exists; the session
        // check below runs either way.
        if (null != GetCaptureCore((CaptureCoreHandle*)((byte*)p + 396)).featureStates)
        {
            GetCaptureCore((CaptureCoreHandle*)((byte*)p + 396)).featureStates.RecordSoundcardFeatureState = state;
        }

        // A disabled soundcard feature ends the session held at offset 288, but only while the int
        // at offset 24 is nonzero; the enabled and partially enabled states never end it.
        if (state == Capture.FeatureState.FEATURESTATE_DISABLED && *(int*)((byte*)p + 24) != 0)
        {
            EndCapturedSession((CCapturedTormeraSession*)((byte*)p + 288));
        }
    }

    /// <summary>
    /// The three screen-capture callbacks receive a pointer four bytes into the object, so they
    /// subtract 4 before adding offsets; (p - 4) + 396 is the same capture core slot the other
    /// methods reach with p + 396.
    /// </summary>
    internal static void OnScreenCaptureEnabled(CCaptureCore* p)
    {
        if (null != GetCaptureCore((CaptureCoreHandle*)((byte*)p - 4 + 396)).featureStates)
        {
            GetCaptureCore((CaptureCoreHandle*)((byte*)p - 4 + 396)).featureStates.ScreenCaptureFeatureState = Capture.FeatureState.FEATURESTATE_ENABLED;
        }
    }

    internal static void OnScreenCapturePartiallyEnabled(CCaptureCore* p)
    {
        if (null != GetCaptureCore((CaptureCoreHandle*)((byte*)p - 4 + 396)).featureStates)
        {
            GetCaptureCore((CaptureCoreHandle*)((byte*)p - 4 + 396)).featureStates.ScreenCaptureFeatureState = Capture.FeatureState.FEATURESTATE_PARTIALLY_ENABLED;
        }
    }

    internal static void OnScreenCaptureDisabled(CCaptureCore* p, bool timeLimitReached)
    {
        if (null != GetCaptureCore((CaptureCoreHandle*)((byte*)p - 4 + 396)).featureStates)
        {
            GetCaptureCore((CaptureCoreHandle*)((byte*)p - 4 + 396)).featureStates.ScreenCaptureFeatureState = Capture.FeatureState.FEATURESTATE_DISABLED;
        }

        // When the time limit caused the disable, bbv gets the object's start address (p - 4),
        // matching the pointer every other caller passes, together with WATCH_ENTIRE_VIDEO.
        if (timeLimitReached)
        {
            bbv((CCaptureCore*)((byte*)p - 4), ManagedInterfaces.EnumTormeraFeatures.WATCH_ENTIRE_VIDEO);
        }
    }

    internal static IAudioCore LoadAudioCore(CCaptureCore* p)
    {
        IAudioCore result = null;
        // A new loader is created on every call, so each call performs its own interface lookup.
        MetaWebExInterfaceLoader interfaceLoader = new MetaWebExInterfaceLoader();
        result = interfaceLoader.LoadInterface<IAudioCore>();

        return result;
    }

    internal static bool HasNewItems(CCaptureCore* p)
    {
        var audioItems = 0;
        var videoItems = 0;

        // Each media kind is queried only while its flag byte is set, so an inactive kind counts
        // as zero new items.
        if (IsMediaActive(p, false))
        {
            CaptureCore.ItemsStatesInfo audioItemsInfo = GetCaptureCore((CaptureCoreHandle*)((byte*)p + 396)).GetAudioItemsStatesInfo();
            audioItems = audioItemsInfo.newItems;
        }

        if (IsMediaActive(p, true))
        {
            CaptureCore.ItemsStatesInfo videoItemsInfo = GetCaptureCore((CaptureCoreHandle*)((byte*)p + 396)).GetVideoItemsStatesInfo();
            videoItems = videoItemsInfo.newItems;
        }

        // Example: audio inactive and video active with newItems 2 gives audioItems 0 and
        // videoItems 2, so the result is true; with both kinds inactive the core is never queried
        // and the result is false.
        if (audioItems <= 0 && videoItems <= 0)
        {
            return false;
        }

        return true;
    }

    internal static void bbd(CCaptureCore* p)
    {
    }

    internal static void SetComponent(CCaptureCore* p, ManagedInterfaces.ICOMediatorManaged mediator)
    {
        // Stores the mediator in the handle slot at offset 536 through the ComponentHandle
        // overload below, which needs that slot already allocated.
        SetComponent((ComponentHandle*)((byte*)p + 536), mediator);
    }

    internal static IDomainRecognizerNative* GetDomainRecognizerNative(CCaptureCore* p)
    {
        // The 32-bit value at offset 540 is reinterpreted directly as the native pointer; unlike
        // the managed slots, no GCHandle is involved.
        return (IDomainRecognizerNative*)*(int*)((byte*)p + 540);
    }

    internal static void OnNewItem(CCaptureCore* p, CaptureCore.CaptureCoreTormeraItem item)
    {
        GetCaptureCore((CaptureCoreHandle*)((byte*)p + 396)).OnNewItem(item);
    }

    internal static bool IsMediaActive(CCaptureCore* p, bool isVideo)
    {
        // Flag bytes at 305 (video) and 304 (audio); any nonzero value counts as active.
        if (isVideo)
            return *((byte*)p + 305) != 0;

        return *((byte*)p + 304) != 0;
    }

    internal static bool IsMediaActive(CCaptureCore* p)
    {
        // True when either kind is active; audio is tested first and short-circuits the video
        // test.
        return IsMediaActive(p, false) || IsMediaActive(p, true);
    }

    internal static void SetSessionTags(CCaptureCore* p, ATL.CString* artist, ATL.CString* album, int year, ATL.CString* genre, int trackNumber, bool autoIncrementTrackNumber)
    {
        SessionTags tags = null;
        // Without a MetaWebEx object nothing is built or sent and the call simply returns.
        if (AccessMetaWebEx((MetaWebExHandle*)((byte*)p + 12)) != null)
        {
            tags = new SessionTags();
            // Each CString's text is copied into a new managed string, so the tags do not depend
            // on the native strings afterwards.
            tags.Artist = new string(GetCStringText(artist));
            tags.Album = new string(GetCStringText(album));
            tags.Year = year;
            tags.Genre = new string(GetCStringText(genre));
            tags.TrackNumber = trackNumber;
            tags.AutoIncrementTrackNumber = autoIncrementTrackNumber;
            ((IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).StreamRecorderWithTaggingFeature).SetSessionTags(tags);
        }


    }

    internal static void SetTvSessionTags(CCaptureCore* p, ManagedInterfaces.TvSessionTags tags)
    {
        // Replaces the target of the handle at offset 532; ResetSession clears the same slot by
        // passing null.
        SetTvSessionTags((TvSessionTagsHandle*)((byte*)p + 532), tags);
    }

    internal static void SetSessionTagsActive(CCaptureCore* p, bool value)
    {
        // Same guard as SetSessionTags, and it reaches the same tagging recorder.
        if (AccessMetaWebEx((MetaWebExHandle*)((byte*)p + 12)) != null)
            ((IStreamRecorderFeature)GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).StreamRecorderWithTaggingFeature).SetSessionTagsActive(value);
    }

    internal static bool IsItemFinished(CCaptureCore* p, EOperationResult downloadResult, CaptureCore.CaptureCoreTormeraItem item)
    {
        // Example: FAILED finishes regardless of the item, DONE finishes only when item.FinalizeIt
        // is set, and any other result gives false. The item is read only in the DONE case, so
        // FAILED returns true even for a null item.
        if (downloadResult == EOperationResult.OPERATIONRESULT_FAILED || (downloadResult == EOperationResult.OPERATIONRESULT_DONE && item.FinalizeIt))
            return true;
        return false;
    }

    internal static bool bbq(CCaptureCore* p, CaptureCore.CaptureCoreTormeraItem item)
    {
        // Returns false only when the item is not auto-recordable and bbr also rejects its
        // category; an auto-recordable item is accepted without calling bbr.
        if (!item.mweItem.Attribs.IsAutoRecordable 
            && !bbr(p, item.Category, item.coreItem.IsVideo)) 
            return false;

        return true;
    }

    internal static bool bbr(CCaptureCore* p, CaptureCoreCategory category, bool isVideo)
    {
        bool result;

        // ALL uses cht for audio and chu for video; VIDEO and SPEECH both use chu, AUDIO uses chs,
        // and any other category gives false.
        switch (category)
        {
            case CaptureCoreCategory.CAPTURECORE_CATEGORY_ALL:
                result = (!isVideo ? cht() : chu());
                break;
            case CaptureCoreCategory.CAPTURECORE_CATEGORY_AUDIO:
                result = chs();
                break;
            case CaptureCoreCategory.CAPTURECORE_CATEGORY_VIDEO:
                result = chu();
                break;
            case CaptureCoreCategory.CAPTURECORE_CATEGORY_SPEECH:
                result = chu();
                break;
            default:
                result = false;
                break;
        }

        return result;
    }

    internal static void bbu(CCaptureCore* p, CaptureCore.CaptureCoreTormeraItem item)
    {
        // AUDIO and unlisted categories match no case and do nothing.
        switch (item.Category)
        {
            case CaptureCoreCategory.CAPTURECORE_CATEGORY_ALL:
                if (item.coreItem.IsVideo)
                {
                    bbv(p, ManagedInterfaces.EnumTormeraFeatures.DOWNLOAD_FEATURE);
                }
                else
                {
                    // Audio items in the ALL category go to the license checker at offset 224
                    // instead of the dialog path that the other cases take.
                    GetLicenseChecker((gc*)((byte*)p + 224)).GetDownloadSizeLimit(true, true);
                }

                break;
            case CaptureCoreCategory.CAPTURECORE_CATEGORY_VIDEO:
                bbv(p, ManagedInterfaces.EnumTormeraFeatures.WATCH_ENTIRE_VIDEO);
                break;
            case CaptureCoreCategory.CAPTURECORE_CATEGORY_SPEECH:
                bbv(p, ManagedInterfaces.EnumTormeraFeatures.NOT_AUTORECORD_FILE_FEATURE);

                break;
        }

    }

    internal static void bbv(CCaptureCore* p, ManagedInterfaces.EnumTormeraFeatures feature)
    {
        // A nonzero byte at offset 421 skips all dialogs; ResetSession sets it back to 0.
        if (*((byte*)p + 421) != 0)
            return;

        // ShowPreBuyDialog reports through showDialog whether the feature-unavailable dialog
        // should follow.
        Dialog_API.DialogAPI.Instance.ShowPreBuyDialog(Dialog_API.preBuyNowFeatures.CHECK_ALL_PROS, out bool showDialog);

        if (showDialog)
        {
            // CanShowBuyNowContext is held false only around featureUnavailable and then set to
            // true, not to whatever value it had before.
            Dialog_API.DialogAPI.Instance.CanShowBuyNowContext = false;
            Dialog_API.DialogAPI.Instance.featureUnavailable(feature);
            Dialog_API.DialogAPI.Instance.CanShowBuyNowContext = true;
        }

    }

    internal static void bbx(CCaptureCore* p, ATL.CString* siteHintSourceKey)
    {
        DestroyCString(siteHintSourceKey);
    }

    internal static MetaWebEx.IFeature GetFeature(CCaptureCore* p, bool isVideo)
    {
        MetaWebEx.IFeature result;

        // Returns null when no MetaWebEx object exists; otherwise isVideo chooses the video or the
        // audio feature.
        if (AccessMetaWebEx((MetaWebExHandle*)((byte*)p + 12)) == null)
        {
            result = null;
        }
        else if (isVideo)
        {
            result = GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).InternetVideoFeature;
        }
        else
        {
            result = GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).InternetAudioFeature;
        }

        return result;
    }

    internal static MetaWebEx.IFeature GetFeatureForMode(CCaptureCore* p, bool isContinuous)
    {
        MetaWebEx.IFeature result;

        // Same null rule; continuous mode maps to StreamRecorderContinuousFeature, otherwise the
        // tagging recorder that SetSessionTags uses.
        if (AccessMetaWebEx((MetaWebExHandle*)((byte*)p + 12)) == null)
        {
            result = null;
        }
        else if (isContinuous)
        {
            result = GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).StreamRecorderContinuousFeature;
        }
        else
        {
            result = GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).StreamRecorderWithTaggingFeature;
        }

        return result;
    }

    internal static void CaptureSubtitles(CCaptureCore* p, bool bCapture)
    {
        // Each link of the chain is null-checked in order and then fetched again for the call; if
        // any link is null the request is dropped without error.
        if (AccessMetaWebEx((MetaWebExHandle*)((byte*)p + 12)) != null && GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).InternetVideoFeature != null && GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).InternetVideoFeature.GetHookEngine() != null && GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).InternetVideoFeature.GetHookEngine().GetVideoHook() != null)
        {
            GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).InternetVideoFeature.GetHookEngine().GetVideoHook().CaptureSubtitles(bCapture);
        }
    }

    internal static void SetAdvancedSplitting(CCaptureCore* p, bool bEnable)
    {
        // Does nothing when no MetaWebEx object exists.
        if (AccessMetaWebEx((MetaWebExHandle*)((byte*)p + 12)) == null)
            return;

        GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).InternetVideoFeature.SetAdvancedSplitting(bEnable);
    }

    internal static RecordingSpeed GetVideoRecordingSpeed(CCaptureCore* p)
    {
        RecordingSpeed speed = null;
        // The speed stays null when there is no MetaWebEx object, so callers must handle a null
        // result.
        if (AccessMetaWebEx((MetaWebExHandle*)((byte*)p + 12)) != null)
            speed = GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).InternetVideoFeature.CurrentRecordingSpeed;

        return speed;
    }

    internal static void SetVideoRecordingSpeed(CCaptureCore* p, RecordingSpeed value)
    {
        // Like SetAdvancedSplitting, the value is dropped when no MetaWebEx object exists.
        if (AccessMetaWebEx((MetaWebExHandle*)((byte*)p + 12)) == null)
            return;

        GetMetaWebEx((MetaWebExHandle*)((byte*)p + 12)).InternetVideoFeature.CurrentRecordingSpeed = value;
    }

    internal static MetaWebEx.SiteHintBrowser FindSiteHintBrowser(CCaptureCore* p, MetaWebEx.SiteHint siteHint, string mainProcessName)
    {
        foreach (MetaWebEx.SiteHintBrowser browser in siteHint.Browsers)
        {
            // A browser matches when its lowercased Id is a substring of the lowercased process
            // name, and the first match in Browsers order wins. Example: "MyBrowser.exe" and Id
            // "mybrowser" match because "mybrowser.exe" contains "mybrowser". With no browsers,
            // null is returned before mainProcessName is used.
            if (mainProcessName.ToLower().Contains(browser.Id.ToLower()))
            {
                return browser;
            }
        }
        return null;
    }

    internal static void ResetSession(CCaptureCore* p)
    {
        // The CString at 416 is emptied and the bytes at 420 and 421 are zeroed first; clearing
        // 421 lets bbv show dialogs again.
        EmptyCString((ATL.CString*)((byte*)p + 416));
        *(sbyte*)((byte*)p + 420) = 0;
        *(sbyte*)((byte*)p + 421) = 0;

        CaptureCore.UserDataEventsManaged userEventsManaged = GetUserDataEvents((UserDataEventsHandle*)((byte*)p + 212));
        // The text is read after emptying, so SetSessionInfo always receives the emptied session
        // text along with false.
        string param1 = new string(GetCStringText((ATL.CString*)((byte*)p + 416)));
        userEventsManaged.SetSessionInfo(param1, false);

        // Site hint and TV tags are cleared by setting their handle targets to null; the handles
        // stay allocated, so later Set calls can reuse them.
        SetSiteHint((SiteHintHandle*)((byte*)p + 424), null);

        SetTvSessionTags((TvSessionTagsHandle*)((byte*)p + 532), null);
    }

    internal static void DestroyVector(std.HandleVector* p)
    {
        TidyHandleVector(p);
    }

    internal static void bcp(std.ff* p)
    {
        bhi(p);
    }

    /// <summary>
    /// Reads the GCHandle stored as an int at p, frees it and zeroes the slot, following the same
    /// pattern as the Free*Handle helpers below.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void bcq(fh* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the slot's 32-bit value and casts its target. A slot that is
    /// zero, never allocated or already freed, makes the GCHandle conversion throw
    /// InvalidOperationException.
    /// </summary>
    [SecuritySafeCritical]
    internal static ManagedInterfaces.ICOMediatorManaged GetComponent(ComponentHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (ManagedInterfaces.ICOMediatorManaged)handle.Target;
    }

    /// <summary>
    /// Does the same lookup as GetComponent; a target still at its initial null comes back as null
    /// rather than throwing.
    /// </summary>
    [SecuritySafeCritical]
    internal static ManagedInterfaces.ICOMediatorManaged AccessComponent(ComponentHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (ManagedInterfaces.ICOMediatorManaged)handle.Target;
    }

    /// <summary>
    /// Swaps the target of the existing handle instead of allocating a new one, so the slot value
    /// is unchanged and one Free still suffices; returns p so calls can be chained.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static ComponentHandle* SetComponent(ComponentHandle* p, ManagedInterfaces.ICOMediatorManaged t)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;

        return p;
    }

    /// <summary>
    /// Zeroing after Free means a later Get, Set or Free on this slot hits the zero-handle
    /// exception instead of reusing a released handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeComponentHandle(ComponentHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    /// <summary>
    /// Allocates a normal handle whose target starts as null and writes its value into the slot as
    /// a 32-bit int; Get returns null until a Set supplies an object.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static ComponentHandle* AllocComponentHandle(ComponentHandle* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((ManagedInterfaces.ICOMediatorManaged)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    /// <summary>
    /// Reads the TV tags slot the same way as the component getters; the slot at offset 532 of a
    /// capture core is read this way.
    /// </summary>
    [SecuritySafeCritical]
    internal static ManagedInterfaces.TvSessionTags GetTvSessionTags(TvSessionTagsHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (ManagedInterfaces.TvSessionTags)handle.Target;
    }

    [SecuritySafeCritical]
    internal static ManagedInterfaces.TvSessionTags AccessTvSessionTags(TvSessionTagsHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (ManagedInterfaces.TvSessionTags)handle.Target;
    }

    /// <summary>
    /// Target replacement for the TV tags slot; ResetSession passes null here to clear the tags
    /// without releasing the handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static TvSessionTagsHandle* SetTvSessionTags(TvSessionTagsHandle* p, ManagedInterfaces.TvSessionTags t)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;

        return p;
    }

    /// <summary>
    /// Releases the TV tags handle and zeroes its slot; after this, SetTvSessionTags and
    /// ResetSession on that slot would throw.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeTvSessionTagsHandle(TvSessionTagsHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    /// <summary>
    /// Creates the TV tags handle with a null target; it must run before SetTvSessionTags or
    /// ResetSession touch the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static TvSessionTagsHandle* AllocTvSessionTagsHandle(TvSessionTagsHandle* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((ManagedInterfaces.TvSessionTags)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    /// <summary>
    /// Fingerprint service getter using the same slot layout; Get and Access read identically.
    /// </summary>
    [SecuritySafeCritical]
    internal static CaptureCore.FingerprintServiceManaged GetFingerprintService(FingerprintServiceHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (CaptureCore.FingerprintServiceManaged)handle.Target;
    }

    [SecuritySafeCritical]
    internal static CaptureCore.FingerprintServiceManaged AccessFingerprintService(FingerprintServiceHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (CaptureCore.FingerprintServiceManaged)handle.Target;
    }

    /// <summary>
    /// Replaces the fingerprint service in place; the handle value in the slot stays the same.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static FingerprintServiceHandle* SetFingerprintService(FingerprintServiceHandle* p, CaptureCore.FingerprintServiceManaged t)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;

        return p;
    }

    /// <summary>
    /// Frees the fingerprint service handle and zeroes the slot so a second free throws instead of
    /// freeing twice.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeFingerprintServiceHandle(FingerprintServiceHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    /// <summary>
    /// Starts the fingerprint service slot with a null target.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static FingerprintServiceHandle* AllocFingerprintServiceHandle(FingerprintServiceHandle* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((CaptureCore.FingerprintServiceManaged)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    /// <summary>
    /// Site hint getter; the capture core keeps its site hint slot at offset 424, which
    /// ResetSession clears.
    /// </summary>
    [SecuritySafeCritical]
    internal static MetaWebEx.SiteHint GetSiteHint(SiteHintHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (MetaWebEx.SiteHint)handle.Target;
    }

    [SecuritySafeCritical]
    internal static MetaWebEx.SiteHint AccessSiteHint(SiteHintHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (MetaWebEx.SiteHint)handle.Target;
    }

    /// <summary>
    /// Replaces the site hint target; passing null, as ResetSession does, drops the reference but
    /// keeps the handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static SiteHintHandle* SetSiteHint(SiteHintHandle* p, MetaWebEx.SiteHint t)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;

        return p;
    }

    /// <summary>
    /// Frees the site hint handle and zeroes its slot, ending the lifetime that AllocSiteHintHandle
    /// began.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeSiteHintHandle(SiteHintHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    /// <summary>
    /// Starts the site hint slot with a null target, so AccessSiteHint returns null until a hint is
    /// set.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static SiteHintHandle* AllocSiteHintHandle(SiteHintHandle* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((MetaWebEx.SiteHint)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    /// <summary>
    /// Configuration getter following the same cast-from-slot pattern; a null target yields null.
    /// </summary>
    [SecuritySafeCritical]
    internal static MetaWebExConfigManaged GetMetaWebExConfig(MetaWebExConfigHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (MetaWebExConfigManaged)handle.Target;
    }

    [SecuritySafeCritical]
    internal static MetaWebExConfigManaged AccessMetaWebExConfig(MetaWebExConfigHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (MetaWebExConfigManaged)handle.Target;
    }

    /// <summary>
    /// Replaces the configuration object without reallocating the handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static MetaWebExConfigHandle* SetMetaWebExConfig(MetaWebExConfigHandle* p, MetaWebExConfigManaged t)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;

        return p;
    }

    /// <summary>
    /// Frees the configuration handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeMetaWebExConfigHandle(MetaWebExConfigHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    /// <summary>
    /// Creates the configuration slot with a null target.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static MetaWebExConfigHandle* AllocMetaWebExConfigHandle(MetaWebExConfigHandle* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((MetaWebExConfigManaged)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    /// <summary>
    /// Adaptive streaming joiner getter; Get and Access below behave identically.
    /// </summary>
    [SecuritySafeCritical]
    internal static CaptureCore.AdaptiveStreamingJoinerManaged GetAdaptiveStreamingJoiner(AdaptiveStreamingJoinerHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (CaptureCore.AdaptiveStreamingJoinerManaged)handle.Target;
    }

    [SecuritySafeCritical]
    internal static CaptureCore.AdaptiveStreamingJoinerManaged AccessAdaptiveStreamingJoiner(AdaptiveStreamingJoinerHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (CaptureCore.AdaptiveStreamingJoinerManaged)handle.Target;
    }

    /// <summary>
    /// Replaces the joiner target in the existing handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static AdaptiveStreamingJoinerHandle* SetAdaptiveStreamingJoiner(AdaptiveStreamingJoinerHandle* p, CaptureCore.AdaptiveStreamingJoinerManaged t)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;

        return p;
    }

    /// <summary>
    /// Frees the joiner handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeAdaptiveStreamingJoinerHandle(AdaptiveStreamingJoinerHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    /// <summary>
    /// Creates the joiner slot with a null target.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static AdaptiveStreamingJoinerHandle* AllocAdaptiveStreamingJoinerHandle(AdaptiveStreamingJoinerHandle* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((CaptureCore.AdaptiveStreamingJoinerManaged)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    /// <summary>
    /// Features validator getter; reading the slot after it is freed throws because the slot holds
    /// zero.
    /// </summary>
    [SecuritySafeCritical]
    internal static ManagedInterfaces.IFeaturesValidator GetFeaturesValidator(FeaturesValidatorHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (ManagedInterfaces.IFeaturesValidator)handle.Target;
    }

    /// <summary>
    /// Replaces the validator target in the existing handle and returns p.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static FeaturesValidatorHandle* SetFeaturesValidator(FeaturesValidatorHandle* p, ManagedInterfaces.IFeaturesValidator t)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;

        return p;
    }

    /// <summary>
    /// Frees the validator handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeFeaturesValidatorHandle(FeaturesValidatorHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    /// <summary>
    /// Creates the validator slot with a null target.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static FeaturesValidatorHandle* AllocFeaturesValidatorHandle(FeaturesValidatorHandle* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((ManagedInterfaces.IFeaturesValidator)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    /// <summary>
    /// Post-processing getter; Get and Access cast the same target.
    /// </summary>
    [SecuritySafeCritical]
    internal static PostProcessing.IPostProcessing GetPostProcessing(PostProcessingHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (PostProcessing.IPostProcessing)handle.Target;
    }

    [SecuritySafeCritical]
    internal static PostProcessing.IPostProcessing AccessPostProcessing(PostProcessingHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;


        return (PostProcessing.IPostProcessing)handle.Target;
    }

    /// <summary>
    /// Replaces the post-processing object held by the slot's existing handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static PostProcessingHandle* SetPostProcessing(PostProcessingHandle* p, PostProcessing.IPostProcessing t)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;

        return p;
    }

    /// <summary>
    /// Frees the post-processing handle and zeroes the slot, so later reads throw rather than
    /// return a freed target.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreePostProcessingHandle(PostProcessingHandle* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    /// <summary>
    /// Creates the post-processing slot with a null target, the first step before any Set or Get on
    /// it.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static PostProcessingHandle* AllocPostProcessingHandle(PostProcessingHandle* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((PostProcessing.IPostProcessing)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

}
