/*
 * Links native-side handle structs to managed objects: the first four bytes of each handle struct
 * hold a GCHandle's value stored as a 32-bit int. Most object kinds get Alloc, Set, Get and Free
 * functions over that slot, and some also get Access. The expected order is Alloc, which creates a
 * normal GCHandle with no target and writes its value into the slot, then Set to attach the
 * object, Get or Access to read it back cast to its kind, and Free to release the GCHandle and
 * zero the slot. Every function rebuilds the GCHandle from the slot, so the slot is the only
 * shared state. Once Free has zeroed a slot, later calls on it throw when the zero value is
 * converted back to a GCHandle. The end of the file handles a layout of three 32-bit pointers:
 * TidyHandleVector releases its storage, SwapPair exchanges the first two fields of two such
 * structs, and two helpers copy single pointers.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Reads the slot, widens it to an IntPtr, converts that back to its GCHandle and casts the
    /// target. A slot that was allocated but never Set yields null, because casting a null target
    /// succeeds. A target of another type throws InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe PlaybackDeviceProvider GetPlaybackDeviceProvider(PlaybackDeviceProviderHandle* p)
    {
        // Only the first four bytes behind p are read, as a signed int.
        IntPtr handlePtr = new IntPtr(*(int*)p);
        // The conversion throws InvalidOperationException when the slot is zero, which is the
        // state FreePlaybackDeviceProviderHandle leaves behind.
        GCHandle handle = (GCHandle)handlePtr;
        return (PlaybackDeviceProvider)handle.Target;
    }

    /// <summary>
    /// Replaces the object referenced by the existing GCHandle and returns the same pointer p. The
    /// GCHandle here is a struct copy, but setting Target writes to the runtime's handle table
    /// entry. A later Get that rebuilds the handle from the same slot therefore sees the new
    /// object.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe PlaybackDeviceProviderHandle* SetPlaybackDeviceProvider(PlaybackDeviceProviderHandle* p, PlaybackDeviceProvider t)
    {
        // Precondition: the slot must already have been filled by
        // AllocPlaybackDeviceProviderHandle, because a zero slot throws here.
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    /// <summary>
    /// Releases the GCHandle so the runtime no longer keeps the target alive through it, then
    /// clears the slot.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreePlaybackDeviceProviderHandle(PlaybackDeviceProviderHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        // After Free, the stored int no longer names a live handle. Zeroing the slot makes a later
        // Get, Set or Free on this struct throw at the conversion.
        handle.Free();
        *(int*)p = 0;
    }

    /// <summary>
    /// Creates a Normal GCHandle with no target and overwrites whatever the slot held. Each Alloc
    /// needs a matching Free on the same struct before the slot is allocated again, or the earlier
    /// GCHandle can no longer be reached through it.
    /// </summary>
    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe PlaybackDeviceProviderHandle* AllocPlaybackDeviceProviderHandle(PlaybackDeviceProviderHandle* p)
    {
        // The handle's pointer value is narrowed to int so it fits the four-byte slot that the
        // Get, Set and Free functions read back.
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// DriverChecker slots follow the same Alloc, Set, Get, Free order as the playback device
    /// provider. The target is cast to DriverChecker, so a slot holding another kind throws
    /// InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe DriverChecker GetDriverChecker(DriverCheckerHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (DriverChecker)handle.Target;
    }

    /// <summary>
    /// Reads exactly as GetDriverChecker does, and neither checks whether Set has run, so both
    /// return null before it.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe DriverChecker AccessDriverChecker(DriverCheckerHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (DriverChecker)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe DriverCheckerHandle* SetDriverChecker(DriverCheckerHandle* p, DriverChecker t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    /// <summary>
    /// Because the slot is zeroed after Free, a second FreeDriverCheckerHandle on the same struct
    /// throws at the conversion rather than freeing again.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeDriverCheckerHandle(DriverCheckerHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe DriverCheckerHandle* AllocDriverCheckerHandle(DriverCheckerHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// GetAsyncer returns null until SetAsyncer stores a CaptureCoreAsyncer, because
    /// AllocAsyncerHandle creates the GCHandle with no target.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CaptureCoreAsyncer GetAsyncer(AsyncerHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (CaptureCoreAsyncer)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe AsyncerHandle* SetAsyncer(AsyncerHandle* p, CaptureCoreAsyncer t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeAsyncerHandle(AsyncerHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe AsyncerHandle* AllocAsyncerHandle(AsyncerHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// Resetter slots use the same protocol. GetPlaybackDeviceResetter and
    /// AccessPlaybackDeviceResetter perform identical reads and casts.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SystemDefaultPlaybackDeviceResetterManaged GetPlaybackDeviceResetter(PlaybackDeviceResetterHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (SystemDefaultPlaybackDeviceResetterManaged)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe SystemDefaultPlaybackDeviceResetterManaged AccessPlaybackDeviceResetter(PlaybackDeviceResetterHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (SystemDefaultPlaybackDeviceResetterManaged)handle.Target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe PlaybackDeviceResetterHandle* SetPlaybackDeviceResetter(PlaybackDeviceResetterHandle* p, SystemDefaultPlaybackDeviceResetterManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreePlaybackDeviceResetterHandle(PlaybackDeviceResetterHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe PlaybackDeviceResetterHandle* AllocPlaybackDeviceResetterHandle(PlaybackDeviceResetterHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// While the slot holds a Normal GCHandle with a target, the HookingVideoRecorderManaged object
    /// stays reachable for the collector even when no managed field refers to it.
    /// FreeVideoRecorderHandle ends that.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe HookingVideoRecorderManaged GetVideoRecorder(VideoRecorderHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (HookingVideoRecorderManaged)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe VideoRecorderHandle* SetVideoRecorder(VideoRecorderHandle* p, HookingVideoRecorderManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeVideoRecorderHandle(VideoRecorderHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe VideoRecorderHandle* AllocVideoRecorderHandle(VideoRecorderHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// SetEqualizersManager can be called again to replace the target: the GCHandle and the slot
    /// value stay the same, and only the referenced object changes.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe EqualizersManagerManaged GetEqualizersManager(EqualizersManagerHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (EqualizersManagerManaged)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe EqualizersManagerHandle* SetEqualizersManager(EqualizersManagerHandle* p, EqualizersManagerManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeEqualizersManagerHandle(EqualizersManagerHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe EqualizersManagerHandle* AllocEqualizersManagerHandle(EqualizersManagerHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// Passing null to SetEncodingBackend clears the target without freeing the GCHandle.
    /// GetEncodingBackend then returns null until another Set.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe EncodingBackendManaged GetEncodingBackend(EncodingBackendHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (EncodingBackendManaged)handle.Target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe EncodingBackendHandle* SetEncodingBackend(EncodingBackendHandle* p, EncodingBackendManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeEncodingBackendHandle(EncodingBackendHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe EncodingBackendHandle* AllocEncodingBackendHandle(EncodingBackendHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// MediaFileFactory slots follow the same Alloc, Set, Get, Free order, and the Get cast expects
    /// a MediaFileFactoryManaged target.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe MediaFileFactoryManaged GetMediaFileFactory(MediaFileFactoryHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (MediaFileFactoryManaged)handle.Target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe MediaFileFactoryHandle* SetMediaFileFactory(MediaFileFactoryHandle* p, MediaFileFactoryManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeMediaFileFactoryHandle(MediaFileFactoryHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe MediaFileFactoryHandle* AllocMediaFileFactoryHandle(MediaFileFactoryHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// TagsReaderFactory slots use the same protocol. A Get on a freed slot throws at the
    /// conversion.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe TagsReaderFactoryManaged GetTagsReaderFactory(TagsReaderFactoryHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (TagsReaderFactoryManaged)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe TagsReaderFactoryHandle* SetTagsReaderFactory(TagsReaderFactoryHandle* p, TagsReaderFactoryManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeTagsReaderFactoryHandle(TagsReaderFactoryHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe TagsReaderFactoryHandle* AllocTagsReaderFactoryHandle(TagsReaderFactoryHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// TextProvider slots use the same protocol, and the Get cast expects a CaptureCoreTextProvider
    /// target.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CaptureCoreTextProvider GetTextProvider(TextProviderHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (CaptureCoreTextProvider)handle.Target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe TextProviderHandle* SetTextProvider(TextProviderHandle* p, CaptureCoreTextProvider t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeTextProviderHandle(TextProviderHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe TextProviderHandle* AllocTextProviderHandle(TextProviderHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// ProxyRetriever slots use the same protocol. FreeProxyRetrieverHandle must come last, because
    /// it zeroes the slot.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ProxyRetrieverManaged GetProxyRetriever(ProxyRetrieverHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (ProxyRetrieverManaged)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe ProxyRetrieverHandle* SetProxyRetriever(ProxyRetrieverHandle* p, ProxyRetrieverManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeProxyRetrieverHandle(ProxyRetrieverHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe ProxyRetrieverHandle* AllocProxyRetrieverHandle(ProxyRetrieverHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// The gc struct is only the pointee here: its first four bytes serve as the slot, as with the
    /// other handle structs. Get and Access below perform the same read.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CaptureCoreLicenseChecker GetLicenseChecker(gc* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (CaptureCoreLicenseChecker)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CaptureCoreLicenseChecker AccessLicenseChecker(gc* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (CaptureCoreLicenseChecker)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe gc* SetLicenseChecker(gc* p, CaptureCoreLicenseChecker t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeLicenseCheckerHandle(gc* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe gc* AllocLicenseCheckerHandle(gc* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// UserDataEvents slots use the same protocol, and the cast expects the nested
    /// CaptureCore.UserDataEventsManaged type. Get and Access are identical.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CaptureCore.UserDataEventsManaged GetUserDataEvents(UserDataEventsHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (CaptureCore.UserDataEventsManaged)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CaptureCore.UserDataEventsManaged AccessUserDataEvents(UserDataEventsHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (CaptureCore.UserDataEventsManaged)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe UserDataEventsHandle* SetUserDataEvents(UserDataEventsHandle* p, CaptureCore.UserDataEventsManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeUserDataEventsHandle(UserDataEventsHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe UserDataEventsHandle* AllocUserDataEventsHandle(UserDataEventsHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// Downloader slots use the same protocol, and Get returns null until SetDownloader has stored
    /// a target.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe DownloaderManaged GetDownloader(DownloaderHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (DownloaderManaged)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe DownloaderHandle* SetDownloader(DownloaderHandle* p, DownloaderManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeDownloaderHandle(DownloaderHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe DownloaderHandle* AllocDownloaderHandle(DownloaderHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// UrlResolver slots use the same protocol. Set requires a slot already filled by
    /// AllocUrlResolverHandle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe UrlResolverManaged GetUrlResolver(UrlResolverHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (UrlResolverManaged)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe UrlResolverHandle* SetUrlResolver(UrlResolverHandle* p, UrlResolverManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeUrlResolverHandle(UrlResolverHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe UrlResolverHandle* AllocUrlResolverHandle(UrlResolverHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// IdGenerator slots use the same protocol, and FreeIdGeneratorHandle zeroes the slot after
    /// releasing the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IdGeneratorManaged GetIdGenerator(IdGeneratorHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (IdGeneratorManaged)handle.Target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe IdGeneratorHandle* SetIdGenerator(IdGeneratorHandle* p, IdGeneratorManaged t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeIdGeneratorHandle(IdGeneratorHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe IdGeneratorHandle* AllocIdGeneratorHandle(IdGeneratorHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// The cast targets the IMetaWebEx interface, so SetMetaWebEx can store any object implementing
    /// it, and Get returns it through that interface.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe MetaWebEx.IMetaWebEx GetMetaWebEx(MetaWebExHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (MetaWebEx.IMetaWebEx)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe MetaWebEx.IMetaWebEx AccessMetaWebEx(MetaWebExHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (MetaWebEx.IMetaWebEx)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe MetaWebExHandle* SetMetaWebEx(MetaWebExHandle* p, MetaWebEx.IMetaWebEx t)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return p;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeMetaWebExHandle(MetaWebExHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe MetaWebExHandle* AllocMetaWebExHandle(MetaWebExHandle* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// Delegates entirely to TidyHandleVector. A vector that had storage ends with its three fields
    /// zeroed.
    /// </summary>
    internal static unsafe void DestroyHandleVector(std.HandleVector* p)
    {
        TidyHandleVector(p);
    }

    /// <summary>
    /// Reads a CaptureCoreHandle slot on the same terms as the other kinds: its first four bytes
    /// must hold a live GCHandle, or the conversion throws.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CaptureCore.CaptureCoreManaged GetCaptureCore(CaptureCoreHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (CaptureCore.CaptureCoreManaged)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CaptureCore.CaptureCoreManaged AccessCaptureCore(CaptureCoreHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        return (CaptureCore.CaptureCoreManaged)handle.Target;
    }

    /// <summary>
    /// Releases the CaptureCore GCHandle and zeroes the slot, after which GetCaptureCore and
    /// AccessCaptureCore on this struct throw.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeCaptureCoreHandle(CaptureCoreHandle* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    /// <summary>
    /// Treats both structs as two consecutive 32-bit fields and exchanges them one field at a time,
    /// at offset 0 and then at offset 4. Afterwards each struct holds the other's two values. The
    /// field at offset 8, which TidyHandleVector reads, is not exchanged.
    /// </summary>
    internal static unsafe void SwapPair(std.HandleVector* p, std.HandleVector* _Right)
    {
        std.HandlePair* right;
        std.HandlePair* left = (std.HandlePair*)p;
        right = (std.HandlePair*)_Right;
        // The first field is saved before being overwritten so the right side can receive the left
        // side's original value.
        int firstValue = *(int*)left;
        *(int*)left = *(int*)right;
        *(int*)right = firstValue;
        // The second fields are addressed by byte offset, four bytes past each struct's start.
        int* rightSecond = (int*)((byte*)right + 4);
        int* leftSecond = (int*)((byte*)left + 4);
        // The uint temporary preserves the bit pattern, so casting back to int restores the exact
        // value.
        uint secondValue = (uint)(*leftSecond);
        *leftSecond = *rightSecond;
        *rightSecond = (int)secondValue;
    }

    /// <summary>
    /// Layout read here: a first-element pointer at offset 0, a last-element pointer at offset 4
    /// and an end-of-storage pointer at offset 8. Each is a 32-bit address of an array of 4-byte
    /// elements.
    /// </summary>
    internal static unsafe void TidyHandleVector(std.HandleVector* p)
    {
        std.HandleVectorValue* vector = (std.HandleVectorValue*)p;
        HWND__*** first = (HWND__***)vector;
        HWND__*** last = (HWND__***)((byte*)vector + 4);
        HWND__*** end = (HWND__***)((byte*)vector + 8);
        // A zero first pointer means there is no storage. The function then does nothing and
        // leaves last and end as they are.
        if (*(int*)first != 0)
        {
            HWND__** lastElement = (HWND__**)(*(int*)last);
            HWND__** firstElement = (HWND__**)(*(int*)first);
            // Elements are destroyed before the storage is released, because the range walk reads
            // memory that Deallocate gives back.
            DestroyHandleRange(firstElement, lastElement, (std.HandleAllocator*)p);
            // Subtraction binds tighter than the shift, so this is (end - first) >> 2, the
            // capacity in 4-byte elements. For example, first at 1000 and end at 1016 give 16 >> 2
            // = 4, and Deallocate receives 4 * 4 = 16 bytes. Capacity, not element count, is used
            // because end rather than last is read.
            uint count = (uint)(*(int*)end - *(int*)first >> 2);
            // After the block is returned, all three fields are zeroed, so repeating the tidy sees
            // a zero first pointer and does nothing.
            Deallocate((void*)*(int*)first, count * 4u);
            *(int*)first = 0;
            *(int*)last = 0;
            *(int*)end = 0;
        }
    }

    /// <summary>
    /// Copies the 32-bit pointer value stored at p into _Obj. Only those four bytes move, and
    /// nothing they point to is copied.
    /// </summary>
    internal static unsafe void AssignNodePointer(std.gn** _Obj, std.gn** p)
    {
        *(int*)_Obj = *(int*)p;
    }

    /// <summary>
    /// Copies the 32-bit pointer value stored at p into _Obj in the same way, for the std.gk
    /// pointer type.
    /// </summary>
    internal static unsafe void AssignKeyPointer(std.gk** _Obj, std.gk** p)
    {
        *(int*)_Obj = *(int*)p;
    }

    /// <summary>
    /// The body is empty, so TidyHandleVector runs no per-element step. The elements are raw HWND__
    /// pointers, and only the block holding them is released.
    /// </summary>
    internal static unsafe void DestroyHandleRange(HWND__** _First, HWND__** _Last, std.HandleAllocator* _Al)
    {
    }
}
