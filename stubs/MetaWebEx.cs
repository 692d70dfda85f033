// Stand-in for the capture engine (MetaWebEx): the engine object with its features, site metadata
// and item list, and the factories MetaWebExInterfaceLoader finds. It keeps its state (started,
// muted, volume, recording speed, session tags, the items it knows) and answers from it.
using System.Collections.Generic;

namespace MetaWebEx
{
    public interface IAudioCore { }
    public interface IDomainRecognizer { }
    public interface IBrowsersUrlsMonitor { }
    public interface IOpenedSourcesMonitor { }
    public interface IUrlListRecorder { }
    public interface IDisplayResolutionManager { }
    public interface IRecommendedSpeedDetector { }
    public interface IBrowsersUrlsMonitorFactory { IBrowsersUrlsMonitor CreateBrowsersUrlsMonitor(); }
    public interface IOpenedSourcesMonitorFactory { IOpenedSourcesMonitor CreateOpenedSourcesMonitor(); }
    public interface IUrlListRecorderFactory { IUrlListRecorder CreateUrlListRecorder(); }
    public interface IDisplayResolutionManagerFactory { IDisplayResolutionManager CreateDisplayResolutionManager(); }
    public interface IRecommendedRecordingSpeedFactory { IRecommendedSpeedDetector CreateRecommendedSpeedDetector(RecommendedSpeedDetectorParams p); }

    public interface IMetaWebExListener
    {
        public class StreamingProcessInfo { public int ProcessId; public string ProcessName; }
    }

    public enum EOperationResult { OPERATIONRESULT_DONE, OPERATIONRESULT_FAILED }

    public class RecordingSpeed { }
    public class AudioLinkParams { public string Url; }
    public class SourcesByCategory { }
    public class SiteHints : List<SiteHint> { }
    public class SiteHint { public List<SiteHintBrowser> Browsers = new List<SiteHintBrowser>(); }
    public class SiteHintBrowser { public string Id; }
    public class RecommendedSpeedDetectorParams { public int StreamingProcessId; }

    public class SiteMetadata
    {
        public static IList<string> KnownBrowserNames = new List<string>();
        public SourcesByCategory WebLinks = new SourcesByCategory();
        public SiteHints AudioSiteHints = new SiteHints(), VideoSiteHints = new SiteHints(), CustomRecordingModesSiteHints = new SiteHints();
    }

    public class ItemAttribs { public bool IsAutoRecordable; }

    public class Item
    {
        public bool IsVideo;
        public bool UrlNeedsResolving { get; set; }
        public List<string> AlternativeQualityFormatList = new List<string>();
        public ItemAttribs Attribs = new ItemAttribs();
    }

    public class SessionTags
    {
        public string Artist, Album, Genre;
        public int Year, TrackNumber;
        public bool AutoIncrementTrackNumber;
    }

    public interface IFeature
    {
        bool IsStarted();
        void Stop();
        bool IsMuted { get; set; }
        int VolumeLevel { get; set; }
    }

    public interface IStreamRecorderFeature : IFeature
    {
        double GetAvgVolumeLevel();
        double GetAvgVolumeLevel(int streamingProcessId);
        bool IsRecording();
        bool IsRecording(int streamingProcessId);
        bool IsHooking { get; }
        bool IsHighSpeedHooking { get; set; }
        bool IsOptimizedForAudiobooks { get; set; }
        bool IsStudioQualityRecording { get; set; }
        RecordingSpeed CurrentRecordingSpeed { get; set; }
        void SetSessionTags(SessionTags tags);
        void SetSessionTagsActive(bool value);
    }

    public interface IVideoHook { void CaptureSubtitles(bool capture); }
    public interface IVideoHookEngine { IVideoHook GetVideoHook(); }

    public interface IInternetVideoFeature : IFeature
    {
        IVideoHookEngine GetHookEngine();
        void SetAdvancedSplitting(bool enable);
        RecordingSpeed CurrentRecordingSpeed { get; set; }
    }

    public interface IMetaWebEx
    {
        IFeature InternetAudioFeature { get; }
        IInternetVideoFeature InternetVideoFeature { get; }
        IFeature StreamRecorderWithTaggingFeature { get; }
        IFeature StreamRecorderContinuousFeature { get; }
        SiteMetadata SiteMetadata { get; }
        IDomainRecognizer DomainRecognizer { get; }
        bool StartItem(int metaWebId);
        void DownloadAudioLink(AudioLinkParams p);
        void ClearCache();
    }

    public class Feature : IFeature
    {
        public bool Started;
        public bool IsStarted() => Started;
        public void Stop() => Started = false;
        public bool IsMuted { get; set; }
        public int VolumeLevel { get; set; } = 50;
    }

    /// <summary>A stream recorder: the streaming processes it records with their volume levels; it hooks while started.</summary>
    public class StreamRecorder : Feature, IStreamRecorderFeature
    {
        public Dictionary<int, double> Recording = new Dictionary<int, double>();
        public SessionTags Tags;
        public bool TagsActive;
        public double GetAvgVolumeLevel() => Recording.Count == 0 ? 0 : System.Linq.Enumerable.Average(Recording.Values);
        public double GetAvgVolumeLevel(int streamingProcessId) => Recording.TryGetValue(streamingProcessId, out double v) ? v : 0;
        public bool IsRecording() => Recording.Count != 0;
        public bool IsRecording(int streamingProcessId) => Recording.ContainsKey(streamingProcessId);
        public bool IsHooking => Started;
        public bool IsHighSpeedHooking { get; set; }
        public bool IsOptimizedForAudiobooks { get; set; }
        public bool IsStudioQualityRecording { get; set; }
        public RecordingSpeed CurrentRecordingSpeed { get; set; }
        public void SetSessionTags(SessionTags tags) => Tags = tags;
        public void SetSessionTagsActive(bool value) => TagsActive = value;
    }

    public class VideoHook : IVideoHook, IVideoHookEngine
    {
        public bool CapturesSubtitles;
        public void CaptureSubtitles(bool capture) => CapturesSubtitles = capture;
        public IVideoHook GetVideoHook() => this;
    }

    public class VideoFeature : Feature, IInternetVideoFeature
    {
        public VideoHook Hook = new VideoHook();
        public bool AdvancedSplitting;
        public IVideoHookEngine GetHookEngine() => Hook;
        public void SetAdvancedSplitting(bool enable) => AdvancedSplitting = enable;
        public RecordingSpeed CurrentRecordingSpeed { get; set; }
    }

    /// <summary>The engine: its features, site metadata, the items it knows and those it started.</summary>
    public class Engine : IMetaWebEx, IDomainRecognizer
    {
        public Feature Audio = new Feature();
        public VideoFeature Video = new VideoFeature();
        public StreamRecorder Tagging = new StreamRecorder(), Continuous = new StreamRecorder();
        public HashSet<int> Items = new HashSet<int>(), StartedItems = new HashSet<int>();
        public List<AudioLinkParams> AudioLinks = new List<AudioLinkParams>();
        public IFeature InternetAudioFeature => Audio;
        public IInternetVideoFeature InternetVideoFeature => Video;
        public IFeature StreamRecorderWithTaggingFeature => Tagging;
        public IFeature StreamRecorderContinuousFeature => Continuous;
        public SiteMetadata SiteMetadata { get; } = new SiteMetadata();
        public IDomainRecognizer DomainRecognizer => this;
        public bool StartItem(int metaWebId)
        {
            if (!Items.Contains(metaWebId)) return false;
            StartedItems.Add(metaWebId);
            return true;
        }
        public void DownloadAudioLink(AudioLinkParams p) => AudioLinks.Add(p);
        public void ClearCache() => Items.Clear();
    }

    public class AudioCore : IAudioCore { }
    public class BrowsersUrlsMonitor : IBrowsersUrlsMonitor { }
    public class OpenedSourcesMonitor : IOpenedSourcesMonitor { }
    public class UrlListRecorder : IUrlListRecorder { }
    public class DisplayResolutionManager : IDisplayResolutionManager { }
    public class RecommendedSpeedDetector : IRecommendedSpeedDetector { public RecommendedSpeedDetectorParams Params; }

    public class Factory : IBrowsersUrlsMonitorFactory, IOpenedSourcesMonitorFactory, IUrlListRecorderFactory, IDisplayResolutionManagerFactory, IRecommendedRecordingSpeedFactory
    {
        public IBrowsersUrlsMonitor CreateBrowsersUrlsMonitor() => new BrowsersUrlsMonitor();
        public IOpenedSourcesMonitor CreateOpenedSourcesMonitor() => new OpenedSourcesMonitor();
        public IUrlListRecorder CreateUrlListRecorder() => new UrlListRecorder();
        public IDisplayResolutionManager CreateDisplayResolutionManager() => new DisplayResolutionManager();
        public IRecommendedSpeedDetector CreateRecommendedSpeedDetector(RecommendedSpeedDetectorParams p) => new RecommendedSpeedDetector { Params = p };
    }
}
