using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>A post-processing item: handles at +8, +12, +20, +320, +324; shared job at +24; source at +32; state at +36; strings and flags up to +370.</summary>
[StructLayout(LayoutKind.Sequential, Size = 372)]
public struct CPostProcessingItem
{
    public enum EStateChangeCause { CAUSE_UNSPECIFIED }
}

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct CTormeraItemState { }

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct CUniqueTormeraId { }

[StructLayout(LayoutKind.Sequential, Size = 4)] public struct CNormalizerJob { }

public struct CMovieNameQuality
{
    public enum EType { }
}

// Handle slots (a GCHandle in 4 bytes): the item data, filter, job, source URL tag and metadata.
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ItemDataHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct MetadataHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct SourceUrlTagHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ItemFilterHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct JobHandle { }

namespace ConverterDefs
{
    [StructLayout(LayoutKind.Sequential, Size = 56)] public struct ConverterFileProperties { }
}

namespace h
{
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct MoAutomaticFileQualityInfo { }
}

internal partial class Module1
{
    /// <summary>
    /// Pinned handles are cached per type and never freed, so a returned text pointer stays valid
    /// for the life of the process.
    /// </summary>
    private static readonly Dictionary<CMovieNameQuality.EType, GCHandle> movieNameQualityTexts = new Dictionary<CMovieNameQuality.EType, GCHandle>();

    /// <summary>
    /// The cast throws InvalidCastException when the slot's target is of another type.
    /// </summary>
    internal unsafe static TormeraItems.ItemData GetItemData(ItemDataHandle* slot) => (TormeraItems.ItemData)SlotTarget(slot);

    internal unsafe static PostProcessing.ItemFilter GetItemFilter(ItemFilterHandle* slot) => (PostProcessing.ItemFilter)SlotTarget(slot);

    internal unsafe static TormeraItems.Metadata GetMetadata(MetadataHandle* slot) => (TormeraItems.Metadata)SlotTarget(slot);

    internal unsafe static string GetSourceUrlTag(SourceUrlTagHandle* slot) => (string)SlotTarget(slot);

    internal unsafe static PostProcessing.PPQJob GetJob(JobHandle* slot) => (PostProcessing.PPQJob)SlotTarget(slot);

    internal unsafe static void SetJob(JobHandle* slot, PostProcessing.PPQJob job) => SetSlotTarget(slot, job);

    internal unsafe static IPostProcessingQueue.CJob.eStates GetState(CTormeraItemState* p)
    {
        // Reads the 4 bytes of CTormeraItemState as the state; the enum is int-sized, matching
        // Size = 4.
        return *(IPostProcessingQueue.CJob.eStates*)p;
    }

    /// <summary>
    /// The state lives at byte 36 of the item, as the layout summary gives.
    /// </summary>
    internal unsafe static void SetState(CPostProcessingItem* p, IPostProcessingQueue.CJob.eStates state, CPostProcessingItem.EStateChangeCause cause)
    {
        *(IPostProcessingQueue.CJob.eStates*)((nint)p + 36L) = state;
    }

    /// <summary>Unbinds the item from its managed job and its shared job pointer.</summary>
    internal unsafe static void Unbind(CPostProcessingItem* p)
    {
        // Clears the managed job handle at +20, then the shared job pointer at +24; both slots are
        // 4 bytes wide.
        SetJob((JobHandle*)((nint)p + 20L), null);
        *(int*)((nint)p + 24L) = 0;
    }

    internal unsafe static void cti(CPostProcessingItem* p)
    {
    }

    internal unsafe static void cst(CPostProcessingItem* p)
    {
    }

    internal unsafe static char* GetMovieNameQualityText(CMovieNameQuality.EType type)
    {
        if (!movieNameQualityTexts.TryGetValue(type, out GCHandle text))
            movieNameQualityTexts[type] = text = GCHandle.Alloc(type.ToString(), GCHandleType.Pinned);
        return (char*)text.AddrOfPinnedObject();
    }

    /// <summary>The length of a media file in whole seconds; 0 when it can't be read.</summary>
    internal unsafe static int GetMediaLength(ATL.CString* path)
    {
        // Any failure to open or parse the file, such as an unsupported format, yields 0.
        try
        {
            // using disposes the file before returning; the cast truncates, so 125.9 seconds gives
            // 125.
            using (TagLib.File file = TagLib.File.Create(ATL.CStringSlot.Get(path)))
                return (int)file.Properties.Duration.TotalSeconds;
        }
        catch (Exception)
        {
            return 0;
        }
    }
}
