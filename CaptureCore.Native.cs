using System;
using System.Runtime.InteropServices;

/// <summary>
/// The capture core's native object. Most fields are read at fixed offsets: the engine handle at
/// 12, the soundcard flag at 24, the user data events at 212, the mode byte at 217, the licence
/// checker at 224, the component flag at 264, the captured session at 288, the audio and video
/// flags at 304 and 305, the handle slots from 396 to 424 with a string at 416 and flags at 420
/// and 421, the URL ignore list at 428, the hook engine at 436, the window list at 484 and the
/// handle slots from 528 to 536.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 544)]
internal unsafe struct CCaptureCore
{
    [FieldOffset(16)] public ICaptureCoreListener* _pListener;
    [FieldOffset(32)] public ITormeraManager* m_pTormeraManager;
    [FieldOffset(40)] public int is_mute_on;
    [FieldOffset(44)] public int m_volume_backup;
}

/// <summary>The listener the core tells of its events: the address of its handler, which takes the listener.</summary>
internal unsafe struct ICaptureCoreListener
{
    public void* OnFeatureStopped;
}

/// <summary>The session being captured; active until it is ended.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CCapturedTormeraSession
{
    public int _active;
}

/// <summary>The windows the core knows: a range of window handles.</summary>
[StructLayout(LayoutKind.Sequential, Size = 44)]
internal unsafe struct CHWndList
{
    public HWND__** _first;
    public HWND__** _last;
}

internal unsafe struct CPlaybackDeviceResolver
{
    public IHsdDefaultPlaybackDeviceReseter* _pHsdReseter;
}

/// <summary>The audio core handle sits at 12.</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal unsafe struct CTormeraSystemDefaultPlaybackDevice
{
    [FieldOffset(0)] public ITormeraManager* _pTormeraManager;
}

/// <summary>The audio core handle sits at 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct CTormeraSystemPlaybackDeviceEnabler { }

/// <summary>A pointer-sized slot holding a GCHandle.</summary>
internal struct AudioCoreHandle { private IntPtr handle; }

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CFormatString { }

// The 4-byte GCHandle slots of the core's managed services.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fh { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ComponentHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TvSessionTagsHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FingerprintServiceHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SiteHintHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct MetaWebExConfigHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AdaptiveStreamingJoinerHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FeaturesValidatorHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PostProcessingHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PlaybackDeviceProviderHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DriverCheckerHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AsyncerHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PlaybackDeviceResetterHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct VideoRecorderHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EqualizersManagerHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EncodingBackendHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct MediaFileFactoryHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TagsReaderFactoryHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TextProviderHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ProxyRetrieverHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gc { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct UserDataEventsHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DownloaderHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct UrlResolverHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IdGeneratorHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct MetaWebExHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CaptureCoreHandle { }

internal unsafe partial class Module1
{
    internal static void OnFeatureStopped(CCaptureCore* p)
    {
        if (p->_pListener != null)
        {
            ((delegate*<void*, void>)p->_pListener->OnFeatureStopped)(p->_pListener);
        }
    }

    /// <summary>Ends the captured session.</summary>
    internal static void EndCapturedSession(CCapturedTormeraSession* session)
    {
        session->_active = 0;
    }

    internal static CaptureCore.StreamingProcessInfo ToStreamingProcessInfo(MetaWebEx.IMetaWebExListener.StreamingProcessInfo processInfo)
    {
        return new CaptureCore.StreamingProcessInfo { ProcessId = processInfo.ProcessId, ProcessName = processInfo.ProcessName };
    }

    internal static bool ContainsWindow(CHWndList* list, HWND__* hwnd)
    {
        for (HWND__** window = list->_first; window < list->_last; window++)
        {
            if (*window == hwnd)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Frees a block from Allocate: blocks of 4096 bytes or more get their raw address and
    /// padded size back from the aligned allocation first.
    /// </summary>
    internal static void Deallocate(void* block, uint bytes)
    {
        if (bytes >= 4096u)
        {
            AdjustManuallyVectorAligned(&block, &bytes);
        }
        delete(block, bytes);
    }
}
