using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// The get, set, free and alloc helpers for every service type below follow this same pattern
    /// on the first 4 bytes of their native object.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe PlaybackDeviceProvider GetPlaybackDeviceProvider(fq* p)
    {
        PlaybackDeviceProvider result;
        // The first 4 bytes of the native object hold a GCHandle value. It must come from
        // AllocPlaybackDeviceProviderHandle and must not be freed yet, or the conversion below
        // will fail.
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        // The cast throws InvalidCastException if the slot holds another type, and gives null if
        // nothing has been set since allocation.
        result = (PlaybackDeviceProvider)handle.Target;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe fq* SetPlaybackDeviceProvider(fq* p, PlaybackDeviceProvider t)
    {
        fq* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        // Replacing the target keeps the same handle value, so native copies of the slot stay
        // valid and now reach the new object; the old object is no longer kept alive by this
        // handle.
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreePlaybackDeviceProviderHandle(fq* p)
    {
        // The slot is zeroed after Free so a later read of this field sees 0 instead of a stale
        // handle value.
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        // Free must run exactly once per Alloc; a second call on the same value throws or frees a
        // handle that has since been reused.
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe fq* AllocPlaybackDeviceProviderHandle(fq* p)
    {
        // The handle is created with a null target so native code owns a slot before any object
        // exists; SetPlaybackDeviceProvider fills it later. Storing the handle as an int assumes a
        // 32-bit process, since a wider value would be cut down.
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        // Returning p lets the caller chain the allocation straight into a set or a constructor
        // call.
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe DriverChecker GetDriverChecker(fr* p)
    {
        DriverChecker result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (DriverChecker)handle.Target;
        return result;
    }

    /// <summary>
    /// Same read as GetDriverChecker; both names are kept and give identical results.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe DriverChecker AccessDriverChecker(fr* p)
    {
        DriverChecker result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (DriverChecker)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe fr* SetDriverChecker(fr* p, DriverChecker t)
    {
        fr* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeDriverCheckerHandle(fr* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe fr* AllocDriverCheckerHandle(fr* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe CaptureCoreAsyncer GetAsyncer(ft* p)
    {
        CaptureCoreAsyncer result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (CaptureCoreAsyncer)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe ft* SetAsyncer(ft* p, CaptureCoreAsyncer t)
    {
        ft* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeAsyncerHandle(ft* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe ft* AllocAsyncerHandle(ft* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe SystemDefaultPlaybackDeviceResetterManaged GetPlaybackDeviceResetter(fu* p)
    {
        SystemDefaultPlaybackDeviceResetterManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (SystemDefaultPlaybackDeviceResetterManaged)handle.Target;
        return result;
    }

    /// <summary>
    /// Same read as GetPlaybackDeviceResetter.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SystemDefaultPlaybackDeviceResetterManaged AccessPlaybackDeviceResetter(fu* p)
    {
        SystemDefaultPlaybackDeviceResetterManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (SystemDefaultPlaybackDeviceResetterManaged)handle.Target;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe fu* SetPlaybackDeviceResetter(fu* p, SystemDefaultPlaybackDeviceResetterManaged t)
    {
        fu* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreePlaybackDeviceResetterHandle(fu* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe fu* AllocPlaybackDeviceResetterHandle(fu* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe HookingVideoRecorderManaged GetVideoRecorder(fv* p)
    {
        HookingVideoRecorderManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (HookingVideoRecorderManaged)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe fv* SetVideoRecorder(fv* p, HookingVideoRecorderManaged t)
    {
        fv* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeVideoRecorderHandle(fv* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe fv* AllocVideoRecorderHandle(fv* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe EqualizersManagerManaged GetEqualizersManager(fw* p)
    {
        EqualizersManagerManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (EqualizersManagerManaged)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe fw* SetEqualizersManager(fw* p, EqualizersManagerManaged t)
    {
        fw* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeEqualizersManagerHandle(fw* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe fw* AllocEqualizersManagerHandle(fw* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe EncodingBackendManaged GetEncodingBackend(fx* p)
    {
        EncodingBackendManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (EncodingBackendManaged)handle.Target;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe fx* SetEncodingBackend(fx* p, EncodingBackendManaged t)
    {
        fx* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeEncodingBackendHandle(fx* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe fx* AllocEncodingBackendHandle(fx* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe MediaFileFactoryManaged GetMediaFileFactory(fy* p)
    {
        MediaFileFactoryManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (MediaFileFactoryManaged)handle.Target;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe fy* SetMediaFileFactory(fy* p, MediaFileFactoryManaged t)
    {
        fy* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeMediaFileFactoryHandle(fy* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe fy* AllocMediaFileFactoryHandle(fy* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe TagsReaderFactoryManaged GetTagsReaderFactory(fz* p)
    {
        TagsReaderFactoryManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (TagsReaderFactoryManaged)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe fz* SetTagsReaderFactory(fz* p, TagsReaderFactoryManaged t)
    {
        fz* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeTagsReaderFactoryHandle(fz* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe fz* AllocTagsReaderFactoryHandle(fz* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe CaptureCoreTextProvider GetTextProvider(ga* p)
    {
        CaptureCoreTextProvider result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (CaptureCoreTextProvider)handle.Target;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe ga* SetTextProvider(ga* p, CaptureCoreTextProvider t)
    {
        ga* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeTextProviderHandle(ga* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe ga* AllocTextProviderHandle(ga* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe ProxyRetrieverManaged GetProxyRetriever(gb* p)
    {
        ProxyRetrieverManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (ProxyRetrieverManaged)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe gb* SetProxyRetriever(gb* p, ProxyRetrieverManaged t)
    {
        gb* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeProxyRetrieverHandle(gb* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe gb* AllocProxyRetrieverHandle(gb* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe CaptureCoreLicenseChecker GetLicenseChecker(gc* p)
    {
        CaptureCoreLicenseChecker result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (CaptureCoreLicenseChecker)handle.Target;
        return result;
    }

    /// <summary>
    /// Same read as GetLicenseChecker.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CaptureCoreLicenseChecker AccessLicenseChecker(gc* p)
    {
        CaptureCoreLicenseChecker result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (CaptureCoreLicenseChecker)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe gc* SetLicenseChecker(gc* p, CaptureCoreLicenseChecker t)
    {
        gc* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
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

    [SecuritySafeCritical]
    internal static unsafe CaptureCore.UserDataEventsManaged GetUserDataEvents(gd* p)
    {
        CaptureCore.UserDataEventsManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (CaptureCore.UserDataEventsManaged)handle.Target;
        return result;
    }

    /// <summary>
    /// Same read as GetUserDataEvents.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CaptureCore.UserDataEventsManaged AccessUserDataEvents(gd* p)
    {
        CaptureCore.UserDataEventsManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (CaptureCore.UserDataEventsManaged)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe gd* SetUserDataEvents(gd* p, CaptureCore.UserDataEventsManaged t)
    {
        gd* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeUserDataEventsHandle(gd* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe gd* AllocUserDataEventsHandle(gd* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe DownloaderManaged GetDownloader(ge* p)
    {
        DownloaderManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (DownloaderManaged)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe ge* SetDownloader(ge* p, DownloaderManaged t)
    {
        ge* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeDownloaderHandle(ge* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe ge* AllocDownloaderHandle(ge* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe UrlResolverManaged GetUrlResolver(gf* p)
    {
        UrlResolverManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (UrlResolverManaged)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe gf* SetUrlResolver(gf* p, UrlResolverManaged t)
    {
        gf* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeUrlResolverHandle(gf* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe gf* AllocUrlResolverHandle(gf* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe IdGeneratorManaged GetIdGenerator(gg* p)
    {
        IdGeneratorManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (IdGeneratorManaged)handle.Target;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe gg* SetIdGenerator(gg* p, IdGeneratorManaged t)
    {
        gg* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeIdGeneratorHandle(gg* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe gg* AllocIdGeneratorHandle(gg* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe MetaWebEx.IMetaWebEx GetMetaWebEx(gh* p)
    {
        MetaWebEx.IMetaWebEx result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (MetaWebEx.IMetaWebEx)handle.Target;
        return result;
    }

    /// <summary>
    /// Same read as GetMetaWebEx, cast to the interface, so any implementing object stored by
    /// SetMetaWebEx is returned.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe MetaWebEx.IMetaWebEx AccessMetaWebEx(gh* p)
    {
        MetaWebEx.IMetaWebEx result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (MetaWebEx.IMetaWebEx)handle.Target;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe gh* SetMetaWebEx(gh* p, MetaWebEx.IMetaWebEx t)
    {
        gh* result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeMetaWebExHandle(gh* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe gh* AllocMetaWebExHandle(gh* p)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)p = (int)handlePtr.ToPointer();
        return p;
    }

    /// <summary>
    /// Destroying the vector is the same as tidying it; the object holding the fields is not freed
    /// here.
    /// </summary>
    internal static unsafe void DestroyHandleVector(std.gi* p)
    {
        TidyHandleVector(p);
    }

    /// <summary>
    /// Unlike the other services this type has no alloc or set helper here, so the slot must be
    /// filled elsewhere before these reads.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CaptureCore.CaptureCoreManaged GetCaptureCore(gj* p)
    {
        CaptureCore.CaptureCoreManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (CaptureCore.CaptureCoreManaged)handle.Target;
        return result;
    }

    [SecuritySafeCritical]
    internal static unsafe CaptureCore.CaptureCoreManaged AccessCaptureCore(gj* p)
    {
        CaptureCore.CaptureCoreManaged result;
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        result = (CaptureCore.CaptureCoreManaged)handle.Target;
        return result;
    }

    /// <summary>
    /// Frees the CaptureCore handle and zeroes the slot, following the same once-only rule as the
    /// other free helpers.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeCaptureCoreHandle(gj* p)
    {
        IntPtr handlePtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)p = 0;
    }

    /// <summary>
    /// Swaps two 8-byte pairs field by field, the 4-byte value at offset 0 and then the one at
    /// offset 4; the two pointers may be the same, in which case both values stay unchanged.
    /// </summary>
    internal static unsafe void SwapPair(std.fc* p, std.fc* _Right)
    {
        std.gr* right;
        std.gr* left = (std.gr*)p;
        right = (std.gr*)_Right;
        int firstValue = *(int*)left;
        *(int*)left = *(int*)right;
        *(int*)right = firstValue;
        int* rightSecond = (int*)((byte*)right + 4);
        int* leftSecond = (int*)((byte*)left + 4);
        // Going through uint and back to int keeps the same 32 bits, so the swapped value is not
        // altered.
        uint secondValue = (uint)(*leftSecond);
        *leftSecond = *rightSecond;
        *rightSecond = (int)secondValue;
    }

    /// <summary>
    /// Tears down a handle vector: destroys its live elements, releases its storage, then zeroes
    /// all three fields so later reads see an empty vector.
    /// </summary>
    internal static unsafe void TidyHandleVector(std.gi* p)
    {
        // The vector is read as three 4-byte fields: first element at offset 0, one past the last
        // element at 4, and end of capacity at 8. The layout assumes 32-bit pointers.
        std.gs* vector = (std.gs*)p;
        HWND__*** first = (HWND__***)vector;
        HWND__*** last = (HWND__***)((byte*)vector + 4);
        HWND__*** end = (HWND__***)((byte*)vector + 8);
        // A zero first field marks a vector that never allocated or was already tidied, so nothing
        // is destroyed or released and calling this twice is harmless.
        if (*(int*)first != 0)
        {
            HWND__** lastElement = (HWND__**)(*(int*)last);
            HWND__** firstElement = (HWND__**)(*(int*)first);
            // Elements are destroyed before the storage is released, because the range walk reads
            // memory that Deallocate gives back.
            DestroyHandleRange(firstElement, lastElement, (std.gp*)p);
            // The end and first fields hold byte addresses of 4-byte slots, so shifting the
            // difference right by 2 gives capacity in slots; with first at 0x1000 and end at
            // 0x1010 the count is 4.
            uint count = (uint)(*(int*)end - *(int*)first >> 2);
            // The block is released with its full capacity in bytes, count * 4, measured to end
            // rather than to last, so unused reserved slots are included in the size passed back.
            Deallocate((void*)*(int*)first, count * 4u);
            *(int*)first = 0;
            *(int*)last = 0;
            *(int*)end = 0;
        }
    }

    /// <summary>
    /// Copies one 4-byte node pointer from p into _Obj; only the pointer value moves, never the
    /// node it points to.
    /// </summary>
    internal static unsafe void AssignNodePointer(std.gn** _Obj, std.gn** p)
    {
        *(int*)_Obj = *(int*)p;
    }

    /// <summary>
    /// Copies one 4-byte key pointer from p into _Obj, in the same way as AssignNodePointer.
    /// </summary>
    internal static unsafe void AssignKeyPointer(std.gk** _Obj, std.gk** p)
    {
        *(int*)_Obj = *(int*)p;
    }

    /// <summary>
    /// Destroying a range of raw handle pointers needs no work per element, so the body is empty;
    /// the allocator argument only matches the call shape.
    /// </summary>
    internal static unsafe void DestroyHandleRange(HWND__** _First, HWND__** _Last, std.gp* _Al)
    {
    }
}
