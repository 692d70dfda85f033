using System;
using System.Collections.Generic;

namespace TormeraItems
{
    public enum SourceType
    {
        Unknown,
        FullMusicClipStream,
        MusicVideoStream,
    }

    public class ConverterData
    {
        public string profileName, customOutputFolderPath;
        public bool automaticQuality, halveSizeUsed, useCustomOutputFolder, isAudioBook;
        public int droppedFrames, correctedFrames, deliveredFrames, recordingMethod, conversionResult, playerType;
        public double conversionQualityPercent;
        /// <summary>
        /// Always four entries, created per instance.
        /// </summary>
        public int[] captureErrors = new int[4];
    }

    public class OriginalFileData
    {
        public string filePath, desiredFilename;
        public bool isProtected, hasVideo;
    }

    public class FileTagsData
    {
        public string artist, albumArtist, genre, FILETAGSDATA_pureTitle, FILETAGSDATA_titleSuffix, album, lyrics,
            pictureFilePath, serie, episode, tvNetworkName, directors, producers, actors, writers,
            productionCompany, movieDescription, sourceUrl;
        public int trackNumber, year, duration, movieType, episodeNr, seasonNr;
    }

    public class CaptureData
    {
        public bool isStreamRecordingContinuous;
    }

    public class SearchData
    {
        public bool isSubjectToCopyrigth, isCriticalCopyright;
        public string clipUID, resultXML;
    }

    public class RippedFileData
    {
        public bool isContinuousRip;
    }

    /// <summary>The managed data of a post-processing item (the handle at CPostProcessingItem +8).</summary>
    public class ItemData
    {
        public string currentFilePath, sourceName, sourceUrl, browserTitle, movieNameQuality;
        public SourceType sourceType;
        public bool taggingRequired, hasVideo, isMusic, isReviewed, isJingle;
        /// <summary>
        /// In milliseconds; Metadata.Duration is a TimeSpan instead.
        /// </summary>
        public int songLengthInMilliseconds;
        /// <summary>
        /// Starts null, unlike the data objects below, which every new ItemData gets, so a fresh
        /// item's sub-data is never null.
        /// </summary>
        public List<int> duplicateFilesToBeDeleted;
        public ConverterData converterData = new ConverterData();
        public OriginalFileData originalFileData = new OriginalFileData();
        public FileTagsData fileTagsData = new FileTagsData();
        public CaptureData captureData = new CaptureData();
        public SearchData searchData = new SearchData();
        public RippedFileData rippedFileData = new RippedFileData();
    }

    /// <summary>The metadata found for an item (the handle at CPostProcessingItem +324).</summary>
    public class Metadata
    {
        public string Artist, AlbumArtist, Genre, Album, Lyrics, MovieDirectors, MovieProducers, MovieActors,
            MovieWriters, MovieStudio, TvNetworkName, PicturePath, MovieDescription;
        /// <summary>
        /// Zero when unset, as int fields default to 0.
        /// </summary>
        public int TrackNumber, Year;
        public TimeSpan Duration;

        /// <summary>
        /// Returns the field as set, null when no picture path was found.
        /// </summary>
        public string getPrimaryPicturePath() => PicturePath;

        public string getMovieTagDescription() => MovieDescription;
    }
}

namespace MediaManager.Model
{
    public class MediaFile
    {
        public long QualityScore;
        public double AutoloadResultRating;
        public TormeraItems.SourceType SourceType;
    }
}

namespace ManagedConfig
{
    public class PostProcessingConfig
    {
        /// <summary>
        /// One shared instance with public mutable fields, so a change is seen by every reader.
        /// </summary>
        public static readonly PostProcessingConfig Instance = new PostProcessingConfig();

        /// <summary>Recordings shorter than this many seconds count as jingles.</summary>
        public int MinSongLength = 30;
    }
}

namespace PostProcessing
{
    public class PPQJob { }

    /// <summary>The filter verdict on an item (the handle at CPostProcessingItem +12).</summary>
    public class ItemFilter
    {
        public bool filteredOut;

        public bool isFilteredOut() => filteredOut;
    }
}
