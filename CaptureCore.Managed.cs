using System;
using System.Collections.Generic;
using System.Linq;
using IPostProcessingQueue;

public enum CaptureCoreCategory
{
    CAPTURECORE_CATEGORY_ALL,
    CAPTURECORE_CATEGORY_AUDIO,
    CAPTURECORE_CATEGORY_VIDEO,
    CAPTURECORE_CATEGORY_SPEECH,
    CaptureCoreCategory_Download,
    CaptureCoreCategory_Upload,
    CaptureCoreCategory_Capture,
}

/// <summary>Finds the engine's implementation of an interface among the loaded assemblies.</summary>
public class MetaWebExInterfaceLoader
{
    /// <summary>
    /// Creates the first public, non-abstract class implementing T that has a parameterless
    /// constructor; null when there is none.
    /// </summary>
    public T LoadInterface<T>() where T : class
    {
        // Dynamic assemblies are skipped because GetExportedTypes throws NotSupportedException for
        // them.
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
        {
            foreach (Type type in assembly.GetExportedTypes())
            {
                // IsClass rules out interfaces, and the abstract and constructor checks keep
                // Activator.CreateInstance from throwing. The first match wins, so the class
                // picked depends on assembly and type order.
                if (type.IsClass && !type.IsAbstract && typeof(T).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    return (T)Activator.CreateInstance(type);
            }
        }
        // No implementation was found; callers get null, not an exception.
        return null;
    }
}

public class CaptureCoreLicenseChecker
{
    public ManagedInterfaces.IFeaturesValidator featuresValidator;

    /// <summary>
    /// A later call replaces the earlier validator.
    /// </summary>
    public void Init(ManagedInterfaces.IFeaturesValidator validator) => featuresValidator = validator;

    /// <summary>The download size the licence allows: none unless the licence server grants it.</summary>
    public long GetDownloadSizeLimit(bool isAudio, bool notify) => LicenseServer.Grants() ? long.MaxValue : 0;
}

public class MetaWebExConfigManaged
{
    public bool ActiveTagPollingBroken { get; set; }
}

public class PlaybackDeviceProvider { }
public class DriverChecker { }
public class CaptureCoreAsyncer { }
public class SystemDefaultPlaybackDeviceResetterManaged { }
public class HookingVideoRecorderManaged { }
public class EqualizersManagerManaged { }
public class EncodingBackendManaged { }
public class MediaFileFactoryManaged { }
public class TagsReaderFactoryManaged { }
public class CaptureCoreTextProvider { }
public class ProxyRetrieverManaged { }
public class DownloaderManaged { }
public class UrlResolverManaged { }
public class IdGeneratorManaged { }

namespace ManagedInterfaces
{
    public enum EnumTormeraFeatures { DOWNLOAD_FEATURE, WATCH_ENTIRE_VIDEO, NOT_AUTORECORD_FILE_FEATURE }
    public interface IFeaturesValidator { }
    public interface IAdaptiveStreamingJoiner { }
    public interface ICOMediatorManaged { void FinalizeCO(); }
    public class TvSessionTags { }
}

namespace PostProcessing
{
    public interface IPostProcessing { }
}

namespace Capture
{
    public enum FeatureState { FEATURESTATE_DISABLED, FEATURESTATE_ENABLED, FEATURESTATE_PARTIALLY_ENABLED }

    public class FeatureStates
    {
        public FeatureState RecordSoundcardFeatureState, ScreenCaptureFeatureState;
    }

    public interface IRecommendedRecordingSpeedDetector { }
    public class RecordingSpeedDetectorCreationParams { public int StreamingProcessId; }
}

namespace CaptureCore
{
    public interface IFingerprintService { }
    public class FingerprintServiceManaged : IFingerprintService { }
    public class AdaptiveStreamingJoinerManaged : ManagedInterfaces.IAdaptiveStreamingJoiner { }
    public class StreamingProcessInfo { public int ProcessId; public string ProcessName; }
    public struct ItemsStatesInfo { public int newItems; }

    public class RecommendedRecordingSpeedDetectorManaged : Capture.IRecommendedRecordingSpeedDetector
    {
        public readonly MetaWebEx.IRecommendedSpeedDetector detector;

        public RecommendedRecordingSpeedDetectorManaged(MetaWebEx.IRecommendedSpeedDetector detector) => this.detector = detector;

        /// <summary>
        /// Only the streaming process id carries over to the engine's parameters.
        /// </summary>
        public static MetaWebEx.RecommendedSpeedDetectorParams CreationParamsConverter(Capture.RecordingSpeedDetectorCreationParams p) =>
            new MetaWebEx.RecommendedSpeedDetectorParams { StreamingProcessId = p.StreamingProcessId };
    }

    public class UserDataEventsManaged
    {
        public string SessionInfo;
        public bool SessionActive;

        public void SetSessionInfo(string info, bool active)
        {
            SessionInfo = info;
            SessionActive = active;
        }
    }

    public class CaptureCoreItem
    {
        public int MetaWebId, ElapsedSeconds;
        public string DownloadUrl;
        public bool IsVideo, UrlNeedsResolving, IsEditMode, HasUserDescription;

        /// <summary>Drops the state of an earlier run.</summary>
        public void Reset() => ElapsedSeconds = 0;
    }

    public class CaptureCoreTormeraItem
    {
        public CaptureCoreItem coreItem = new CaptureCoreItem();
        public MetaWebEx.Item mweItem;
        public CaptureCoreCategory Category;
        public bool FinalizeIt;
        /// <summary>
        /// Starts at STATE_UNKNOWN, so a new item counts as not yet started.
        /// </summary>
        private CJob.eStates downloadingStatus;

        public CJob.eStates GetDownloadingStatus() => downloadingStatus;

        public void SetDownloadingStatus(CJob.eStates state) => downloadingStatus = state;

        /// <summary>Marks a download waiting for processing as processed; false for any other state.</summary>
        public bool ExportDownloadedFile()
        {
            // Only eWaitingProcessing advances, so a second call returns false.
            if (downloadingStatus != CJob.eStates.eWaitingProcessing)
                return false;
            downloadingStatus = CJob.eStates.STATE_PROCESSED_OK;
            return true;
        }

        /// <summary>
        /// Overwrites the last report without checking its order or sign.
        /// </summary>
        public void OnProgressTimeReport(int elapsedSeconds) => coreItem.ElapsedSeconds = elapsedSeconds;
    }

    /// <summary>The core's managed side: its items by engine id, feature states and events.</summary>
    public class CaptureCoreManaged
    {
        /// <summary>
        /// Keyed by CaptureCoreItem.MetaWebId; this class never removes an entry.
        /// </summary>
        public readonly Dictionary<int, CaptureCoreTormeraItem> items = new Dictionary<int, CaptureCoreTormeraItem>();
        public Capture.FeatureStates featureStates = new Capture.FeatureStates();
        public event Action<CaptureCoreTormeraItem> NewDetectedItem;
        public event Action<StreamingProcessInfo> StreamingProcessCreated, StreamingProcessDestroyed;

        /// <summary>
        /// An unknown id gives null rather than throwing.
        /// </summary>
        public CaptureCoreTormeraItem GetItem(int id) => items.TryGetValue(id, out var item) ? item : null;

        /// <summary>
        /// An item whose id is already present replaces the old one.
        /// </summary>
        public void OnNewItem(CaptureCoreTormeraItem item) => items[item.coreItem.MetaWebId] = item;

        /// <summary>
        /// Only raises the event; the item is not stored until OnNewItem.
        /// </summary>
        public void OnNewDetectedItem(CaptureCoreTormeraItem item) => NewDetectedItem?.Invoke(item);

        /// <summary>
        /// The null-conditional call makes raising with no subscribers a no-op.
        /// </summary>
        public void OnStreamingProcessCreated(StreamingProcessInfo info) => StreamingProcessCreated?.Invoke(info);

        public void OnStreamingProcessDestroyed(StreamingProcessInfo info) => StreamingProcessDestroyed?.Invoke(info);

        /// <summary>
        /// Both counts rely on the order of CJob.eStates: only STATE_UNKNOWN and eWaitingQueue are
        /// at or below eWaitingQueue, so a state inserted before eStarted would change what counts
        /// as new.
        /// </summary>
        public ItemsStatesInfo GetAudioItemsStatesInfo() => StatesInfo(false);

        public ItemsStatesInfo GetVideoItemsStatesInfo() => StatesInfo(true);

        /// <summary>New items are those not yet started.</summary>
        private ItemsStatesInfo StatesInfo(bool isVideo) => new ItemsStatesInfo
        {
            newItems = items.Values.Count(i => i.coreItem.IsVideo == isVideo && i.GetDownloadingStatus() <= CJob.eStates.eWaitingQueue)
        };
    }
}
