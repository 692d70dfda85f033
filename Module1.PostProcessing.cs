using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Stops the timer whose id is held at offset 2484 and zeroes the id, so a second call does
    /// nothing and the timer can be started again later.
    /// </summary>
    internal unsafe static void coh(CNegativeFilterDlg* p)
    {
        if (*(int*)((nint)p + 2484L) != 0)
        {
            KillTimer(*(int*)((nint)p + 32L), (uint)(*(int*)((nint)p + 2484L)));
            *(int*)((nint)p + 2484L) = 0;
        }
    }

    /// <summary>
    /// Starts timer id 2 at 100 ms, but only when none is recorded at offset 2480. Returns false if
    /// one is already running or if SetTimer fails.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StartTimer(CNegativeFilterDlg* p)
    {
        bool result;
        if (*(int*)((nint)p + 2480L) == 0)
        {
            *(int*)((nint)p + 2480L) = unchecked((int)SetTimer(*(int*)((nint)p + 32L), 2u, 100u, 0));
            // SetTimer returns 0 on failure. The stored id then stays 0, so a later call can
            // retry.
            result = *(int*)((nint)p + 2480L) != 0;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Counterpart of StartTimer: kills the recorded timer and clears the id so StartTimer can start
    /// it again.
    /// </summary>
    internal unsafe static void StopTimer(CNegativeFilterDlg* p)
    {
        if (*(int*)((nint)p + 2480L) != 0)
        {
            KillTimer(*(int*)((nint)p + 32L), (uint)(*(int*)((nint)p + 2480L)));
            *(int*)((nint)p + 2480L) = 0;
        }
    }

    internal unsafe static void RefreshLists(CNegativeFilterDlg* p, int bAutomatic, int bManual)
    {
        // The count is read once, before any list is refreshed. The same value is given to every
        // refresh and to cex at the end, so all lists work from one snapshot.
        int count = CountEntries(*(int*)((nint)p + 2584L));
        if (bAutomatic != 0)
        {
            int entries = *(int*)((nint)p + 2584L);
            SetItemCountEx((CListCtrl*)((nint)p + 2080L), CountAutomaticEntries(entries, count), 3);
            RedrawList(p, (CListCtrl*)((nint)p + 2080L));
        }
        if (bManual != 0)
        {
            int entries = *(int*)((nint)p + 2584L);
            SetItemCountEx((CListCtrl*)((nint)p + 1440L), CountManualEntries(entries, count), 3);
            RedrawList(p, (CListCtrl*)((nint)p + 1440L));
        }
        // This list is refreshed on every call, whatever the two flags say.
        int allEntries = *(int*)((nint)p + 2584L);
        SetItemCountEx((CListCtrl*)((nint)p + 544L), CountAllEntries(allEntries, count), 3);
        RedrawList(p, (CListCtrl*)((nint)p + 544L));
        cex(*(int*)((nint)p + 2584L), count);
    }

    internal unsafe static void RedrawList(CNegativeFilterDlg* p, CListCtrl* ctrlList)
    {
        // Erases and repaints the whole list before coy runs.
        InvalidateRect(*(int*)((nint)ctrlList + 32L), 0, 1);
        coy(p, ctrlList);
    }

    internal unsafe static void OnListItemChanged(CNegativeFilterDlg* p, tagNMHDR* pNMHDR, int* pResult)
    {
        tagNMLISTVIEW* ptr = (tagNMLISTVIEW*)pNMHDR;
        // Acts only on a real row (iItem is not -1) whose new state has the focused or selected
        // bit (mask 3). Those two bits are then cleared on the list at offset 544.
        if (*(int*)((nint)ptr + 12L) != -1 && (*(int*)((nint)ptr + 20L) & 3) != 0)
        {
            SetItemState((CListCtrl*)((nint)p + 544L), *(int*)((nint)ptr + 12L), 0u, 3u);
        }
        *pResult = 0;
    }

    internal unsafe static void coz(CNegativeFilterDlg* p)
    {
        ShowWindow((CWnd*)p, 0);
    }

    internal unsafe static void cpa(CNegativeFilterDlg* p)
    {
        ShowWindow((CWnd*)p, 0);
    }

    /// <summary>
    /// Iterates the selected rows using a 1-based position, where 0 means the iteration is done.
    /// Example: pos 3 returns row 2 and asks for the next selected row after it. When there is
    /// none, SendMessage returns -1, so pos becomes 0.
    /// </summary>
    internal unsafe static int GetNextSelectedItem(CListCtrl* p, __POSITION** pos)
    {
        uint item = unchecked((uint)(*(int*)pos - 1));
        int result = unchecked((int)item);
        HWND__* hWnd = (HWND__*)(*(int*)((nint)p + 32L));
        *(int*)pos = SendMessageW(hWnd, 4108u, item, 2) + 1;
        return result;
    }

    internal unsafe static void cpi(CWnd* p)
    {
        dpi((CWnd*)p);
    }

    internal unsafe static void cqn(CNormalizerJob* p, IPostProcessingQueue.PPInputFile* fileInfo)
    {
    }

    internal unsafe static void DestroyConverterFileProperties(ConverterDefs.ConverterFileProperties* p)
    {
        DestroyCString((ATL.CString*)p);
    }

    /// <summary>
    /// Releases the shared count only when one is attached. An empty pointer has a zero count
    /// pointer.
    /// </summary>
    internal unsafe static void DestroySharedPtr(boost.SharedPtr* p)
    {
        boost.detail.shared_count* ptr = (boost.detail.shared_count*)((nint)p + 4L);
        if (*(int*)ptr != 0)
        {
            ReleaseCounter(*(int*)ptr);
        }
    }

    internal unsafe static void DestroyStringList(std.StringList* p)
    {
        TidyStringList(p);
    }

    internal unsafe static void CopyNodePointer(std.StringListNode** _Obj, std.StringListNode** p)
    {
        *(int*)_Obj = *(int*)p;
    }

    /// <summary>
    /// Frees one 12-byte node. The string at offset 8 is released before the two link fields and
    /// before the memory itself.
    /// </summary>
    internal unsafe static void FreeStringListNode(std.StringListAllocator* _Al, std.StringListNode* _Ptr)
    {
        ATL.CString* text = (ATL.CString*)((nint)_Ptr + 8L);
        DestroyCString(text);
        DestroyNodePointer((std.StringListNode**)(void*)_Ptr);
        DestroyNodePointer((std.StringListNode**)(void*)((nint)_Ptr + 4L));
        delete(_Ptr, 12u);
    }

    internal unsafe static void DestroyNodePointer(std.StringListNode** _Obj)
    {
    }

    internal unsafe static void* GetUntypedDeleter(boost.detail.SharedCountBody* p)
    {
        return null;
    }

    internal unsafe static void* GetDeleter(boost.detail.SharedCountBody* p, type_info* A_0)
    {
        return null;
    }

    internal unsafe static void* GetLocalDeleter(boost.detail.SharedCountBody* p, type_info* A_0)
    {
        return null;
    }

    /// <summary>
    /// Ordering predicate. Items flagged at offset 16 compare by rating (offset 8). Unflagged items
    /// compare by quality score (offset 0). An unflagged item always ranks before a flagged one,
    /// and a flagged item never ranks before an unflagged one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsHigherQuality(h.MoAutomaticFileQualityInfo* item1, h.MoAutomaticFileQualityInfo* item2)
    {
        byte flagged1 = *(byte*)((nint)item1 + 16L);
        checked
        {
            bool result;
            if (flagged1 != 0)
            {
                byte flagged2 = *(byte*)((nint)item2 + 16L);
                result = (flagged2 != 0 && *(double*)((nint)item1 + 8L) > *(double*)((nint)item2 + 8L));
            }
            else
            {
                byte flagged2 = *(byte*)((nint)item2 + 16L);
                result = (flagged2 != 0 || *(long*)((nint)item1) > *(long*)((nint)item2));
            }
            return result;
        }
    }

    /// <summary>
    /// The flag is set only for music video streams, so IsHigherQuality ranks those by rating instead of
    /// quality score.
    /// </summary>
    internal unsafe static h.MoAutomaticFileQualityInfo* ConstructQualityInfo(h.MoAutomaticFileQualityInfo* p, MediaManager.Model.MediaFile mediaFile)
    {
        *(long*)p = mediaFile.QualityScore;
        *(double*)((nint)p + 8L) = mediaFile.AutoloadResultRating;
        byte isMusicVideo = (mediaFile.SourceType == TormeraItems.SourceType.MusicVideoStream) ? ((byte)1) : ((byte)0);
        *(byte*)((nint)p + 16L) = isMusicVideo;
        return p;
    }

    /// <summary>
    /// Copies the native converter properties field by field. The four capture error counters sit
    /// consecutively at offsets 36, 40, 44 and 48.
    /// </summary>
    internal unsafe static void Set_ConvertData_From_ConverterFileProperties(TormeraItems.ConverterData data, ConverterDefs.ConverterFileProperties* props)
    {
        data.profileName = new string(GetCStringText((ATL.CString*)props));
        checked
        {
            data.automaticQuality = (*(byte*)((nint)props + 4L) != 0);
            data.halveSizeUsed = (*(byte*)((nint)props + 5L) != 0);
            data.droppedFrames = *(int*)((nint)props + 8L);
            data.correctedFrames = *(int*)((nint)props + 12L);
            data.deliveredFrames = *(int*)((nint)props + 16L);
            data.recordingMethod = *(int*)((nint)props + 20L);
            data.conversionQualityPercent = *(double*)((nint)props + 24L);
            data.conversionResult = *(int*)((nint)props + 32L);
            data.captureErrors[0] = *(int*)((nint)props + 36L);
            data.captureErrors[1] = *(int*)((nint)props + 40L);
            data.captureErrors[2] = *(int*)((nint)props + 44L);
            data.captureErrors[3] = *(int*)((nint)props + 48L);
            data.playerType = *(int*)((nint)props + 52L);
        }
    }

    /// <summary>
    /// Copies the native item into the managed data at offset 8. Tag values from the metadata at
    /// offset 324 overwrite the managed ones only when they are non-empty or positive, so existing
    /// values survive blank metadata.
    /// </summary>
    internal unsafe static void UpdateItemData(CPostProcessingItem* p)
    {
        GetItemData((ItemDataHandle*)((nint)p + 8L)).currentFilePath = new string(GetCStringText((ATL.CString*)((nint)p + 112L)));
        Set_ConvertData_From_ConverterFileProperties(GetItemData((ItemDataHandle*)((nint)p + 8L)).converterData, (ConverterDefs.ConverterFileProperties*)((nint)p + 176L));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).converterData.useCustomOutputFolder = (*(byte*)((nint)p + 170L) != 0);
        GetItemData((ItemDataHandle*)((nint)p + 8L)).converterData.customOutputFolderPath = new string(GetCStringText((ATL.CString*)((nint)p + 172L)));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).converterData.isAudioBook = (*(byte*)((nint)p + 160L) != 0);
        GetItemData((ItemDataHandle*)((nint)p + 8L)).originalFileData.filePath = new string(GetCStringText((ATL.CString*)((nint)p + 164L)));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).originalFileData.isProtected = (*(byte*)((nint)p + 169L) != 0);
        GetItemData((ItemDataHandle*)((nint)p + 8L)).originalFileData.hasVideo = (*(byte*)((nint)p + 168L) != 0);
        GetItemData((ItemDataHandle*)((nint)p + 8L)).originalFileData.filePath = new string(GetCStringText((ATL.CString*)((nint)p + 164L)));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).originalFileData.desiredFilename = new string(GetCStringText((ATL.CString*)((nint)p + 288L)));
        if (!string.IsNullOrEmpty(GetMetadata((MetadataHandle*)((nint)p + 324L)).Artist))
        {
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.artist = GetMetadata((MetadataHandle*)((nint)p + 324L)).Artist;
        }
        // Full music clip streams keep whatever album artist and genre they already have.
        if (GetItemData((ItemDataHandle*)((nint)p + 8L)).sourceType != TormeraItems.SourceType.FullMusicClipStream)
        {
            if (!string.IsNullOrEmpty(GetMetadata((MetadataHandle*)((nint)p + 324L)).AlbumArtist))
            {
                GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.albumArtist = GetMetadata((MetadataHandle*)((nint)p + 324L)).AlbumArtist;
            }
            // With no album artist available, the artist is used instead, which may itself be
            // empty.
            if (string.IsNullOrEmpty(GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.albumArtist))
            {
                GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.albumArtist = GetMetadata((MetadataHandle*)((nint)p + 324L)).Artist;
            }
            if (!string.IsNullOrEmpty(GetMetadata((MetadataHandle*)((nint)p + 324L)).Genre))
            {
                GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.genre = GetMetadata((MetadataHandle*)((nint)p + 324L)).Genre;
            }
        }
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.FILETAGSDATA_pureTitle = new string(GetCStringText((ATL.CString*)((nint)p + 128L)));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.FILETAGSDATA_titleSuffix = new string(GetCStringText((ATL.CString*)((nint)p + 132L)));
        if (!string.IsNullOrEmpty(GetMetadata((MetadataHandle*)((nint)p + 324L)).Album))
        {
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.album = GetMetadata((MetadataHandle*)((nint)p + 324L)).Album;
        }
        if (GetMetadata((MetadataHandle*)((nint)p + 324L)).TrackNumber > 0)
        {
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.trackNumber = GetMetadata((MetadataHandle*)((nint)p + 324L)).TrackNumber;
        }
        if (GetMetadata((MetadataHandle*)((nint)p + 324L)).Year > 0)
        {
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.year = GetMetadata((MetadataHandle*)((nint)p + 324L)).Year;
        }
        if (!string.IsNullOrEmpty(GetMetadata((MetadataHandle*)((nint)p + 324L)).Lyrics))
        {
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.lyrics = GetMetadata((MetadataHandle*)((nint)p + 324L)).Lyrics;
        }
        // A zero duration is stored as -1 so that "unknown" stays distinct from a real length.
        // Otherwise the value is truncated to whole milliseconds, for example 3.5 min gives
        // 210000.
        int duration;
        if ((GetMetadata((MetadataHandle*)((nint)p + 324L)).Duration).Equals(TimeSpan.Zero))
        {
            duration = -1;
        }
        else
        {
            duration = (int)GetMetadata((MetadataHandle*)((nint)p + 324L)).Duration.TotalMilliseconds;
        }
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.duration = duration;
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.pictureFilePath = GetMetadata((MetadataHandle*)((nint)p + 324L)).getPrimaryPicturePath();
        GetItemData((ItemDataHandle*)((nint)p + 8L)).sourceName = new string(GetCStringText((ATL.CString*)((nint)p + 152L)));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).sourceUrl = new string(GetCStringText((ATL.CString*)((nint)p + 156L)));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).captureData.isStreamRecordingContinuous = (*(byte*)((nint)p + 308L) != 0);
        GetItemData((ItemDataHandle*)((nint)p + 8L)).taggingRequired = (*(byte*)((nint)p + 309L) != 0);
        GetItemData((ItemDataHandle*)((nint)p + 8L)).browserTitle = new string(GetCStringText((ATL.CString*)((nint)p + 312L)));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).movieNameQuality = new string(GetMovieNameQualityText((CMovieNameQuality.EType)(*(int*)((nint)p + 316L))));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).searchData.isSubjectToCopyrigth = (*(byte*)((nint)p + 292L) != 0);
        GetItemData((ItemDataHandle*)((nint)p + 8L)).searchData.isCriticalCopyright = (*(byte*)((nint)p + 293L) != 0);
        GetItemData((ItemDataHandle*)((nint)p + 8L)).searchData.clipUID = new string(GetCStringText((ATL.CString*)((nint)p + 296L)));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).searchData.resultXML = new string(GetCStringText((ATL.CString*)((nint)p + 300L)));
        GetItemData((ItemDataHandle*)((nint)p + 8L)).hasVideo = (*(byte*)((nint)p + 116L) != 0);
        GetItemData((ItemDataHandle*)((nint)p + 8L)).isMusic = (*(byte*)((nint)p + 117L) != 0);
        checked
        {
            // Only ever sets the flag. An item already marked reviewed stays reviewed even when
            // the native byte is 0.
            if (*(byte*)((nint)p + 118L) != 0)
            {
                GetItemData((ItemDataHandle*)((nint)p + 8L)).isReviewed = true;
            }
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.movieType = *(int*)((nint)p + 364L);
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.serie = new string(GetCStringText((ATL.CString*)((nint)p + 340L)));
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.episode = new string(GetCStringText((ATL.CString*)((nint)p + 344L)));
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.episodeNr = *(int*)((nint)p + 352L);
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.seasonNr = *(int*)((nint)p + 348L);
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.tvNetworkName = new string(GetCStringText((ATL.CString*)((nint)p + 360L)));
        }
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.directors = GetMetadata((MetadataHandle*)((nint)p + 324L)).MovieDirectors;
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.producers = GetMetadata((MetadataHandle*)((nint)p + 324L)).MovieProducers;
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.actors = GetMetadata((MetadataHandle*)((nint)p + 324L)).MovieActors;
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.writers = GetMetadata((MetadataHandle*)((nint)p + 324L)).MovieWriters;
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.productionCompany = GetMetadata((MetadataHandle*)((nint)p + 324L)).MovieStudio;
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.movieDescription = GetMetadata((MetadataHandle*)((nint)p + 324L)).getMovieTagDescription();
        // This overwrites the network name copied from offset 360 above, so the metadata value
        // wins, even when it is empty.
        GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.tvNetworkName = GetMetadata((MetadataHandle*)((nint)p + 324L)).TvNetworkName;
        // The source URL tag is replaced only by a non-empty value.
        if (!string.IsNullOrEmpty(GetSourceUrlTag((SourceUrlTagHandle*)((nint)p + 320L))))
        {
            GetItemData((ItemDataHandle*)((nint)p + 8L)).fileTagsData.sourceUrl = GetSourceUrlTag((SourceUrlTagHandle*)((nint)p + 320L));
        }
    }

    /// <summary>
    /// Unbind runs first, and only then is the shared job pointer stored, so the new pointer is not
    /// affected by it.
    /// </summary>
    internal unsafe static void Bind(CPostProcessingItem* p, IPostProcessingQueue.CJob* pSharedItem)
    {
        Unbind(p);
        *(int*)((nint)p + 24L) = unchecked((int)pSharedItem);
    }

    internal unsafe static void Bind(CPostProcessingItem* p, PostProcessing.PPQJob job)
    {
        Unbind(p);
        SetJob((JobHandle*)((nint)p + 20L), job);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsUnbound(CPostProcessingItem* p)
    {
        // The item counts as empty only when it has neither a managed job nor a shared job
        // pointer.
        return GetJob((JobHandle*)((nint)p + 20L)) == null && 0 == *(int*)((nint)p + 24L);
    }

    internal unsafe static IPostProcessingQueue.eItemSource GetItemSource(CPostProcessingItem* p)
    {
        return (IPostProcessingQueue.eItemSource)(*(int*)((nint)p + 32L));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasVideo(CPostProcessingItem* p)
    {
        return *(byte*)((nint)p + 116L) != 0;
    }

    internal unsafe static ATL.CString* GetCurrentFilePath(CPostProcessingItem* p)
    {
        return (ATL.CString*)((nint)p + 112L);
    }

    internal unsafe static ATL.CString* GetPreBufferPath(CPostProcessingItem* p)
    {
        return (ATL.CString*)((nint)p + 280L);
    }

    internal unsafe static void SetPreBufferPath(CPostProcessingItem* p, ATL.CString* strPreBufferPath)
    {
        AssignCString((ATL.CString*)((nint)p + 280L), strPreBufferPath);
    }

    internal unsafe static ATL.CString* GetPostBufferPath(CPostProcessingItem* p)
    {
        return (ATL.CString*)((nint)p + 284L);
    }

    internal unsafe static void SetPostBufferPath(CPostProcessingItem* p, ATL.CString* strPostBufferPath)
    {
        AssignCString((ATL.CString*)((nint)p + 284L), strPostBufferPath);
    }

    internal unsafe static ATL.CString* csn(CPostProcessingItem* p)
    {
        return (ATL.CString*)((nint)p + 124L);
    }

    internal unsafe static ATL.CString* GetPureTitle(CPostProcessingItem* p)
    {
        return (ATL.CString*)((nint)p + 128L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsFilteredOut(CPostProcessingItem* p)
    {
        return GetItemFilter((ItemFilterHandle*)((nint)p + 12L)).isFilteredOut();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool csr(CPostProcessingItem* p)
    {
        return *(byte*)((nint)p + 368L) != 0;
    }

    internal unsafe static void ClearCurrentFile(CPostProcessingItem* p)
    {
        EmptyCString((ATL.CString*)((nint)p + 112L));
        cst(p);
    }

    /// <summary>
    /// cti and Unbind run before the state is set to failed.
    /// </summary>
    internal unsafe static void SetFailed(CPostProcessingItem* p)
    {
        cti(p);
        Unbind(p);
        SetState(p, IPostProcessingQueue.CJob.eStates.STATE_FAILED_MIN, CPostProcessingItem.EStateChangeCause.CAUSE_UNSPECIFIED);
    }

    /// <summary>
    /// Here the state is reset to unknown before Unbind runs, the reverse of the order in SetFailed.
    /// </summary>
    internal unsafe static void ResetState(CPostProcessingItem* p)
    {
        SetState(p, IPostProcessingQueue.CJob.eStates.STATE_UNKNOWN, CPostProcessingItem.EStateChangeCause.CAUSE_UNSPECIFIED);
        Unbind(p);
    }

    internal unsafe static void SetProcessedWithWarning(CPostProcessingItem* p)
    {
        SetState(p, IPostProcessingQueue.CJob.eStates.STATE_PROCESSED_WITH_WARNING, CPostProcessingItem.EStateChangeCause.CAUSE_UNSPECIFIED);
    }

    internal unsafe static void SetProcessedWithError(CPostProcessingItem* p)
    {
        SetState(p, IPostProcessingQueue.CJob.eStates.STATE_PROCESSED_WITH_ERROR, CPostProcessingItem.EStateChangeCause.CAUSE_UNSPECIFIED);
    }

    internal unsafe static void SetProcessedOk(CPostProcessingItem* p)
    {
        SetState(p, IPostProcessingQueue.CJob.eStates.STATE_PROCESSED_OK, CPostProcessingItem.EStateChangeCause.CAUSE_UNSPECIFIED);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsMusicCbsOrCdText(CPostProcessingItem* p)
    {
        return IPostProcessingQueue.eItemSource.ITEM_MUSIC_CBS == GetItemSource(p) || IPostProcessingQueue.eItemSource.ITEM_MUSIC_CDTEXT == GetItemSource(p);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsMusicCapture(CPostProcessingItem* p)
    {
        return IPostProcessingQueue.eItemSource.ITEM_MUSIC_CAPTURE == GetItemSource(p) || IPostProcessingQueue.eItemSource.ITEM_MUSIC_CAPTURE_MT == GetItemSource(p);
    }

    /// <summary>
    /// Multitrack music capture is counted here together with video capture.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsVideoOrMultitrackCapture(CPostProcessingItem* p)
    {
        return IPostProcessingQueue.eItemSource.ITEM_VIDEO_CAPTURE == GetItemSource(p) || IPostProcessingQueue.eItemSource.ITEM_MUSIC_CAPTURE_MT == GetItemSource(p);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsVideoSource(CPostProcessingItem* p)
    {
        return IPostProcessingQueue.eItemSource.ITEM_VIDEO_CAPTURE == GetItemSource(p) || IPostProcessingQueue.eItemSource.ITEM_VIDEO_FILES == GetItemSource(p);
    }

    /// <summary>
    /// True for every live recording or capture source. File-based and other sources return false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRecordingSource(CPostProcessingItem* p)
    {
        IPostProcessingQueue.eItemSource itemSource = GetItemSource(p);
        switch (itemSource)
        {
            case IPostProcessingQueue.eItemSource.ITEM_VIDEO_CAPTURE:
            case IPostProcessingQueue.eItemSource.ITEM_MUSIC_CAPTURE:
            case IPostProcessingQueue.eItemSource.ITEM_MUSIC_CAPTURE_MT:
            case IPostProcessingQueue.eItemSource.ITEM_RADIO_RECORDING:
            case IPostProcessingQueue.eItemSource.ITEM_STREAM_RECORDING:
            case IPostProcessingQueue.eItemSource.ITEM_VIDEO_STREAM_CAPTURE:
                return true;
            default:
                return false;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsProcessedOk(CPostProcessingItem* p)
    {
        IPostProcessingQueue.CJob.eStates eStates = GetState((CTormeraItemState*)((nint)p + 36L));
        return eStates == IPostProcessingQueue.CJob.eStates.STATE_PROCESSED_OK || eStates == IPostProcessingQueue.CJob.eStates.STATE_PROCESSED_WITH_WARNING;
    }

    /// <summary>
    /// The jingle flag is cleared first, so only the current length and config decide it. By
    /// operator precedence the test means either a non-continuous music capture or a video capture.
    /// </summary>
    internal unsafe static void UpdateJingleFlag(CPostProcessingItem* p)
    {
        bool flag = true;
        GetItemData((ItemDataHandle*)((nint)p + 8L)).isJingle = false;
        if (IsMusicCapture(p) == flag && !GetItemData((ItemDataHandle*)((nint)p + 8L)).rippedFileData.isContinuousRip || GetItemSource(p) == IPostProcessingQueue.eItemSource.ITEM_VIDEO_CAPTURE)
        {
            checked
            {
                // Integer division truncates. For example, 2999 ms counts as 2 s against
                // MinSongLength. An unknown length (0 or less) never marks a jingle.
                if (GetItemData((ItemDataHandle*)((nint)p + 8L)).songLengthInMilliseconds > 0 && GetItemData((ItemDataHandle*)((nint)p + 8L)).songLengthInMilliseconds / 1000 < ManagedConfig.PostProcessingConfig.Instance.MinSongLength)
                {
                    GetItemData((ItemDataHandle*)((nint)p + 8L)).isJingle = true;
                }
            }
        }
    }

    internal unsafe static CUniqueTormeraId* GetUniqueId(CPostProcessingItem* p)
    {
        return (CUniqueTormeraId*)((nint)p + 28L);
    }

    /// <summary>
    /// Creates the list on first use and adds the id only once, so a duplicate id is ignored.
    /// </summary>
    internal unsafe static void AddDuplicateFileToBeDeleted(CPostProcessingItem* p, int dbId)
    {
        if (null == GetItemData((ItemDataHandle*)((nint)p + 8L)).duplicateFilesToBeDeleted)
        {
            GetItemData((ItemDataHandle*)((nint)p + 8L)).duplicateFilesToBeDeleted = new System.Collections.Generic.List<int>();
        }
        checked
        {
            using (System.Collections.Generic.List<int>.Enumerator enumerator = GetItemData((ItemDataHandle*)((nint)p + 8L)).duplicateFilesToBeDeleted.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current == dbId)
                    {
                        return;
                    }
                }
            }
            GetItemData((ItemDataHandle*)((nint)p + 8L)).duplicateFilesToBeDeleted.Add(dbId);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cua(CPostProcessingItem* p)
    {
        // True only when the flag at offset 370 is set and the item is a recording source other
        // than multitrack music capture or video capture.
        return *(byte*)((nint)p + 370L) != 0 && IsRecordingSource(p) && IPostProcessingQueue.eItemSource.ITEM_MUSIC_CAPTURE_MT != GetItemSource(p) && IPostProcessingQueue.eItemSource.ITEM_VIDEO_CAPTURE != GetItemSource(p);
    }

    /// <summary>
    /// A missing length (0 or less) is filled once from the current file, read in seconds and
    /// stored in milliseconds, for example 215 gives 215000. If that read also gives 0 or less, the
    /// stored value is left unchanged and returned as is.
    /// </summary>
    internal unsafe static int GetSongLength(CPostProcessingItem* p)
    {
        if (GetItemData((ItemDataHandle*)((nint)p + 8L)).songLengthInMilliseconds <= 0)
        {
            int seconds = GetMediaLength(GetCurrentFilePath(p));
            if (seconds > 0)
            {
                GetItemData((ItemDataHandle*)((nint)p + 8L)).songLengthInMilliseconds = seconds * 1000;
            }
        }
        return GetItemData((ItemDataHandle*)((nint)p + 8L)).songLengthInMilliseconds;
    }
}
