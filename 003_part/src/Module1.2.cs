using MetaWebEx;
using System;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime;

internal unsafe partial class Module1
{

    internal static bool bak(CCaptureCore* p, int id)
    {
        // Returns true when the item is unknown, so callers treat a missing id the same as an item
        // that may be processed.
        CaptureCore.CaptureCoreTormeraItem item = GetCaptureCore((gj*)((byte*)p + 396)).GetItem(id);
        if ((object)item == null)
            return true;

        // An item being edited is never allowed, whether or not it already has a user description.
        if (item.coreItem.IsEditMode)
            return false;

        return !item.coreItem.HasUserDescription;
    }


    internal static void bal(CCaptureCore* p, IMetaWebExListener.StreamingProcessInfo processInfo)
    {
        CaptureCore.StreamingProcessInfo spInfo = bjs(processInfo);
        GetCaptureCore((gj*)((byte*)p + 396)).OnStreamingProcessCreated(spInfo);
    }

    internal static void bam(CCaptureCore* p, IMetaWebExListener.StreamingProcessInfo processInfo)
    {
        CaptureCore.StreamingProcessInfo spInfo = bjs(processInfo);
        GetCaptureCore((gj*)((byte*)p + 396)).OnStreamingProcessDestroyed(spInfo);
    }

    internal static void ban(CCaptureCore* p, Capture.FeatureState state)
    {
        if (null != (object)GetCaptureCore((gj*)((byte*)p + 396)).featureStates)
        {
            GetCaptureCore((gj*)((byte*)p + 396)).featureStates.RecordSoundcardFeatureState = state;
        }

        // When the soundcard feature is disabled and the flag at offset 24 is set, the captured
        // session is handled right away rather than left running.
        if (state == Capture.FeatureState.FEATURESTATE_DISABLED && *(int*)((byte*)p + 24) != 0)
        {
            bmy((CCapturedTormeraSession*)((byte*)p + 288));
        }
    }

    internal static void bao(CCaptureCore* p)
    {
        // Here the pointer is offset by -4 before the field offsets apply, so this callback
        // receives an address four bytes past the CCaptureCore start; the same adjustment is
        // required for every field read in these three methods.
        if (null != (object)GetCaptureCore((gj*)((byte*)p - 4 + 396)).featureStates)
        {
            GetCaptureCore((gj*)((byte*)p - 4 + 396)).featureStates.ScreenCaptureFeatureState = Capture.FeatureState.FEATURESTATE_ENABLED;
        }
    }

    internal static void bap(CCaptureCore* p)
    {
        if (null != (object)GetCaptureCore((gj*)((byte*)p - 4 + 396)).featureStates)
        {
            GetCaptureCore((gj*)((byte*)p - 4 + 396)).featureStates.ScreenCaptureFeatureState = Capture.FeatureState.FEATURESTATE_PARTIALLY_ENABLED;
        }
    }

    internal static void baq(CCaptureCore* p, bool timeLimitReached)
    {
        if (null != (object)GetCaptureCore((gj*)((byte*)p - 4 + 396)).featureStates)
        {
            GetCaptureCore((gj*)((byte*)p - 4 + 396)).featureStates.ScreenCaptureFeatureState = Capture.FeatureState.FEATURESTATE_DISABLED;
        }

        if (timeLimitReached)
        {
            // The adjustment is undone before passing the core on, because bbv reads its flag at
            // an offset from the true start.
            bbv((CCaptureCore*)((byte*)p - 4), ManagedInterfaces.EnumTormeraFeatures.WATCH_ENTIRE_VIDEO);
        }
    }

    internal static IAudioCore baw(CCaptureCore* p)
    {
        IAudioCore result = null;
        // A new loader is created on every call, so each call may return a separate interface
        // instance.
        MetaWebExInterfaceLoader interfaceLoader = new MetaWebExInterfaceLoader();
        result = interfaceLoader.LoadInterface<IAudioCore>();

        return result;
    }

    internal static bool bbb(CCaptureCore* p)
    {
        var audioItems = 0;
        var videoItems = 0;

        // Each media kind is counted only when its flag is on; a disabled kind contributes zero
        // new items.
        if (bbh(p, false))
        {
            CaptureCore.ItemsStatesInfo audioItemsInfo = GetCaptureCore((gj*)((byte*)p + 396)).GetAudioItemsStatesInfo();
            audioItems = audioItemsInfo.newItems;
        }

        if (bbh(p, true))
        {
            CaptureCore.ItemsStatesInfo videoItemsInfo = GetCaptureCore((gj*)((byte*)p + 396)).GetVideoItemsStatesInfo();
            videoItems = videoItemsInfo.newItems;
        }

        // Returns true if either audio or video has at least one new item.
        if (audioItems <= 0 && videoItems <= 0)
        {
            return false;
        }

        return true;
    }

    internal static void bbd(CCaptureCore* p)
    {
    }

    internal static void bbe(CCaptureCore* p, ManagedInterfaces.ICOMediatorManaged mediator)
    {
        bct((fi*)((byte*)p + 536), mediator);
    }

    internal static IDomainRecognizerNative* bbf(CCaptureCore* p)
    {
        // The pointer is read as a 32-bit value, matching the 32-bit slot layout used throughout.
        return (IDomainRecognizerNative*)*(int*)((byte*)p + 540);
    }

    internal static void bbg(CCaptureCore* p, CaptureCore.CaptureCoreTormeraItem item)
    {
        GetCaptureCore((gj*)((byte*)p + 396)).OnNewItem(item);
    }

    internal static bool bbh(CCaptureCore* p, bool isVideo)
    {
        // The video flag sits one byte after the audio flag.
        if (isVideo)
            return *((byte*)p + 305) != 0;

        return *((byte*)p + 304) != 0;
    }

    internal static bool bbh(CCaptureCore* p)
    {
        // True when at least one of audio or video is active.
        return bbh(p, false) || bbh(p, true);
    }

    internal static void bbj(CCaptureCore* p, ATL.aa* artist, ATL.aa* album, int year, ATL.aa* genre, int trackNumber, bool autoIncrementTrackNumber)
    {
        SessionTags tags = null;
        // Tags are applied only when the feature holder exists; otherwise the call does nothing
        // and no tags object is created.
        if ((object)AccessMetaWebEx((gh*)((byte*)p + 12)) != null)
        {
            tags = new SessionTags();
            tags.Artist = new string(cgx((ATL.ac*)artist));
            tags.Album = new string(cgx((ATL.ac*)album));
            tags.Year = year;
            tags.Genre = new string(cgx((ATL.ac*)genre));
            tags.TrackNumber = trackNumber;
            tags.AutoIncrementTrackNumber = autoIncrementTrackNumber;
            ((IStreamRecorderFeature)GetMetaWebEx((gh*)((byte*)p + 12)).StreamRecorderWithTaggingFeature).SetSessionTags(tags);
        }


    }

    internal static void bbk(CCaptureCore* p, ManagedInterfaces.TvSessionTags tags)
    {
        bcy((fj*)((byte*)p + 532), tags);
    }

    internal static void bbl(CCaptureCore* p, bool value)
    {
        if ((object)AccessMetaWebEx((gh*)((byte*)p + 12)) != null)
            ((IStreamRecorderFeature)GetMetaWebEx((gh*)((byte*)p + 12)).StreamRecorderWithTaggingFeature).SetSessionTagsActive(value);
    }

    internal static bool bbm(CCaptureCore* p, EOperationResult downloadResult, CaptureCore.CaptureCoreTormeraItem item)
    {
        // The item is finished on any failure, but on success only when it is marked to be
        // finalized.
        if (downloadResult == EOperationResult.OPERATIONRESULT_FAILED || (downloadResult == EOperationResult.OPERATIONRESULT_DONE && item.FinalizeIt))
            return true;
        return false;
    }

    internal static bool bbq(CCaptureCore* p, CaptureCore.CaptureCoreTormeraItem item)
    {
        // An item that is auto-recordable passes without a category check; otherwise the category
        // rule decides.
        if (!item.mweItem.Attribs.IsAutoRecordable 
            && !bbr(p, item.Category, item.coreItem.IsVideo)) 
            return false;

        return true;
    }

    internal static bool bbr(CCaptureCore* p, CaptureCoreCategory category, bool isVideo)
    {
        bool result;

        switch (category)
        {
            case CaptureCoreCategory.CAPTURECORE_CATEGORY_ALL:
                // For the combined category the check depends on the item kind, while speech uses
                // the same check as video; an unknown category is refused.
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
        switch (item.Category)
        {
            // Each category maps to a different upgrade prompt; the audio category has no case and
            // so never shows a prompt here.
            case CaptureCoreCategory.CAPTURECORE_CATEGORY_ALL:
                if (item.coreItem.IsVideo)
                {
                    bbv(p, ManagedInterfaces.EnumTormeraFeatures.DOWNLOAD_FEATURE);
                }
                else
                {
                    // Non-video items in the combined category query the download size limit
                    // instead of showing the feature prompt.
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
        // A nonzero byte at offset 421 suppresses the upgrade dialog entirely.
        if (*((byte*)p + 421) != 0)
            return;

        Dialog_API.DialogAPI.Instance.ShowPreBuyDialog(Dialog_API.preBuyNowFeatures.CHECK_ALL_PROS, out bool showDialog);

        if (showDialog)
        {
            // Buy-now context is switched off only around the feature-unavailable call and turned
            // back on right after it.
            Dialog_API.DialogAPI.Instance.CanShowBuyNowContext = false;
            Dialog_API.DialogAPI.Instance.featureUnavailable(feature);
            Dialog_API.DialogAPI.Instance.CanShowBuyNowContext = true;
        }

    }

    internal static void bbx(CCaptureCore* p, ATL.aa* siteHintSourceKey)
    {
        cgs(siteHintSourceKey);
    }

    internal static MetaWebEx.IFeature bby(CCaptureCore* p, bool isVideo)
    {
        MetaWebEx.IFeature result;

        // Both features are null when the feature holder is absent, so callers must check the
        // result.
        if ((object)AccessMetaWebEx((gh*)((byte*)p + 12)) == null)
        {
            result = null;
        }
        else if (isVideo)
        {
            result = GetMetaWebEx((gh*)((byte*)p + 12)).InternetVideoFeature;
        }
        else
        {
            result = GetMetaWebEx((gh*)((byte*)p + 12)).InternetAudioFeature;
        }

        return result;
    }

    internal static MetaWebEx.IFeature bbz(CCaptureCore* p, bool isContinuous)
    {
        MetaWebEx.IFeature result;

        if ((object)AccessMetaWebEx((gh*)((byte*)p + 12)) == null)
        {
            result = null;
        }
        else if (isContinuous)
        {
            result = GetMetaWebEx((gh*)((byte*)p + 12)).StreamRecorderContinuousFeature;
        }
        else
        {
            result = GetMetaWebEx((gh*)((byte*)p + 12)).StreamRecorderWithTaggingFeature;
        }

        return result;
    }

    internal static void bcb(CCaptureCore* p, bool bCapture)
    {
        // Each link of the hook chain is checked because any of them may be missing; subtitle
        // capture is silently skipped then.
        if ((object)AccessMetaWebEx((gh*)((byte*)p + 12)) != null && GetMetaWebEx((gh*)((byte*)p + 12)).InternetVideoFeature != null && GetMetaWebEx((gh*)((byte*)p + 12)).InternetVideoFeature.GetHookEngine() != null && GetMetaWebEx((gh*)((byte*)p + 12)).InternetVideoFeature.GetHookEngine().GetVideoHook() != null)
        {
            GetMetaWebEx((gh*)((byte*)p + 12)).InternetVideoFeature.GetHookEngine().GetVideoHook().CaptureSubtitles(bCapture);
        }
    }

    internal static void bcc(CCaptureCore* p, bool bEnable)
    {
        if ((object)AccessMetaWebEx((gh*)((byte*)p + 12)) == null)
            return;

        // Unlike the other accessors, this assumes InternetVideoFeature exists once the holder
        // does.
        GetMetaWebEx((gh*)((byte*)p + 12)).InternetVideoFeature.SetAdvancedSplitting(bEnable);
    }

    internal static RecordingSpeed bcd(CCaptureCore* p)
    {
        // Returns null when there is no feature holder, not a default speed.
        RecordingSpeed speed = null;
        if ((object)AccessMetaWebEx((gh*)((byte*)p + 12)) != null)
            speed = GetMetaWebEx((gh*)((byte*)p + 12)).InternetVideoFeature.CurrentRecordingSpeed;

        return speed;
    }

    internal static void bce(CCaptureCore* p, RecordingSpeed value)
    {
        if ((object)AccessMetaWebEx((gh*)((byte*)p + 12)) == null)
            return;

        GetMetaWebEx((gh*)((byte*)p + 12)).InternetVideoFeature.CurrentRecordingSpeed = value;
    }

    internal static MetaWebEx.SiteHintBrowser bcf(CCaptureCore* p, MetaWebEx.SiteHint siteHint, string mainProcessName)
    {
        foreach (MetaWebEx.SiteHintBrowser browser in siteHint.Browsers)
        {
            // Matching is case-insensitive and by substring, so the first browser whose id appears
            // anywhere in the process name wins; list order therefore matters.
            if (mainProcessName.ToLower().Contains(browser.Id.ToLower()))
            {
                return browser;
            }
        }
        return null;
    }

    /// <summary>
    /// Resets the session: clears the string at 416 and both flag bytes at 420 and 421, which
    /// re-enables the upgrade dialog in bbv.
    /// </summary>
    internal static void bci(CCaptureCore* p)
    {
        cjv((ATL.ac*)((byte*)p + 416));
        *(sbyte*)((byte*)p + 420) = 0;
        *(sbyte*)((byte*)p + 421) = 0;

        CaptureCore.UserDataEventsManaged userEventsManaged = GetUserDataEvents((gd*)((byte*)p + 212));
        // The session info is sent after clearing, so listeners receive the now-empty value.
        string param1 = new string(cgx((ATL.ac*)((byte*)p + 416)));
        userEventsManaged.SetSessionInfo(param1, false);

        // Clearing the site hint and TV tags sets the handle targets to null without freeing the
        // handles, so the slots stay usable for the next session.
        bdi((fl*)((byte*)p + 424), null);

        bcy((fj*)((byte*)p + 532), null);
    }

    internal static void bco(std.fc* p)
    {
        TidyHandleVector((std.gi*)p);
    }

    internal static void bcp(std.ff* p)
    {
        bhi(p);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void bcq(fh* p)
    {
        // The slot holds a GCHandle stored as a 32-bit int, so this layout assumes a 32-bit
        // process; widening pointers would truncate the handle.
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        // Free releases the handle, and zeroing the slot afterwards makes a stale value visible as
        // 0; calling this twice on a nonzero slot would free an already freed handle.
        handle.Free();
        *((int*)p) = 0;
    }

    [SecuritySafeCritical]
    internal static ManagedInterfaces.ICOMediatorManaged bcr(fi* p)
    {
        ManagedInterfaces.ICOMediatorManaged result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        // Reading Target does not free or change the handle; the cast throws if the slot holds an
        // object of another type, and returns null while the slot is still empty.
        result = (ManagedInterfaces.ICOMediatorManaged)handle.Target;

        return result;
    }

    [SecuritySafeCritical]
    internal static ManagedInterfaces.ICOMediatorManaged bcs(fi* p)
    {
        ManagedInterfaces.ICOMediatorManaged result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (ManagedInterfaces.ICOMediatorManaged)handle.Target;

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static fi* bct(fi* p, ManagedInterfaces.ICOMediatorManaged t)
    {
        fi* result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        // Replacing Target keeps the same handle value in native memory, so native code holding
        // the slot address sees the new object without being updated.
        handle.Target = t;
        result = p;

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void bcu(fi* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static fi* bcv(fi* p)
    {
        // The slot owns a normal GCHandle allocated around null, so later setters only swap Target
        // and never reallocate; every slot set up here must be released exactly once by its
        // matching free routine.
        IntPtr ptr = (IntPtr)GCHandle.Alloc((ManagedInterfaces.ICOMediatorManaged)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    [SecuritySafeCritical]
    internal static ManagedInterfaces.TvSessionTags bcw(fj* p)
    {
        ManagedInterfaces.TvSessionTags result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (ManagedInterfaces.TvSessionTags)handle.Target;

        return result;
    }

    [SecuritySafeCritical]
    internal static ManagedInterfaces.TvSessionTags bcx(fj* p)
    {
        ManagedInterfaces.TvSessionTags result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (ManagedInterfaces.TvSessionTags)handle.Target;

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static fj* bcy(fj* p, ManagedInterfaces.TvSessionTags t)
    {
        fj* result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;
        result = p;

        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void bcz(fj* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static fj* bda(fj* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((ManagedInterfaces.TvSessionTags)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    [SecuritySafeCritical]
    internal static CaptureCore.FingerprintServiceManaged bdb(fk* p)
    {
        CaptureCore.FingerprintServiceManaged result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (CaptureCore.FingerprintServiceManaged)handle.Target;

        return result;
    }

    [SecuritySafeCritical]
    internal static CaptureCore.FingerprintServiceManaged bdc(fk* p)
    {
        CaptureCore.FingerprintServiceManaged result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (CaptureCore.FingerprintServiceManaged)handle.Target;

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static fk* bdd(fk* p, CaptureCore.FingerprintServiceManaged t)
    {
        fk* result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;
        result = p;

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void bde(fk* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static fk* bdf(fk* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((CaptureCore.FingerprintServiceManaged)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    [SecuritySafeCritical]
    internal static MetaWebEx.SiteHint bdg(fl* p)
    {
        MetaWebEx.SiteHint result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (MetaWebEx.SiteHint)handle.Target;

        return result;
    }

    [SecuritySafeCritical]
    internal static MetaWebEx.SiteHint bdh(fl* p)
    {
        MetaWebEx.SiteHint result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (MetaWebEx.SiteHint)handle.Target;

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static fl* bdi(fl* p, MetaWebEx.SiteHint t)
    {
        fl* result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;
        result = p;

        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void bdj(fl* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static fl* bdk(fl* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((MetaWebEx.SiteHint)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    [SecuritySafeCritical]
    internal static MetaWebExConfigManaged bdl(fm* p)
    {
        MetaWebExConfigManaged result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (MetaWebExConfigManaged)handle.Target;

        return result;
    }

    [SecuritySafeCritical]
    internal static MetaWebExConfigManaged bdm(fm* p)
    {
        MetaWebExConfigManaged result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (MetaWebExConfigManaged)handle.Target;

        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static fm* bdn(fm* p, MetaWebExConfigManaged t)
    {
        fm* result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;
        result = p;

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void bdo(fm* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static fm* bdp(fm* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((MetaWebExConfigManaged)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    [SecuritySafeCritical]
    internal static CaptureCore.AdaptiveStreamingJoinerManaged bdq(fn* p)
    {
        CaptureCore.AdaptiveStreamingJoinerManaged result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (CaptureCore.AdaptiveStreamingJoinerManaged)handle.Target;

        return result;
    }

    [SecuritySafeCritical]
    internal static CaptureCore.AdaptiveStreamingJoinerManaged bdr(fn* p)
    {
        CaptureCore.AdaptiveStreamingJoinerManaged result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (CaptureCore.AdaptiveStreamingJoinerManaged)handle.Target;

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static fn* bds(fn* p, CaptureCore.AdaptiveStreamingJoinerManaged t)
    {
        fn* result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;
        result = p;

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void bdt(fn* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static fn* bdu(fn* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((CaptureCore.AdaptiveStreamingJoinerManaged)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    [SecuritySafeCritical]
    internal static ManagedInterfaces.IFeaturesValidator bdv(fo* p)
    {
        ManagedInterfaces.IFeaturesValidator result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (ManagedInterfaces.IFeaturesValidator)handle.Target;

        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static fo* bdw(fo* p, ManagedInterfaces.IFeaturesValidator t)
    {
        fo* result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;
        result = p;

        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void bdx(fo* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static fo* bdy(fo* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((ManagedInterfaces.IFeaturesValidator)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

    [SecuritySafeCritical]
    internal static PostProcessing.IPostProcessing bdz(fp* p)
    {
        PostProcessing.IPostProcessing result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (PostProcessing.IPostProcessing)handle.Target;

        return result;
    }

    [SecuritySafeCritical]
    internal static PostProcessing.IPostProcessing bea(fp* p)
    {
        PostProcessing.IPostProcessing result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        result = (PostProcessing.IPostProcessing)handle.Target;

        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static fp* beb(fp* p, PostProcessing.IPostProcessing t)
    {
        fp* result;
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;

        handle.Target = t;
        result = p;

        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void bec(fp* p)
    {
        IntPtr ptr = new IntPtr(*((int*)p));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)p) = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static fp* bed(fp* p)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc((PostProcessing.IPostProcessing)null);
        *((int*)p) = (int)ptr.ToPointer();

        return p;

    }

}
