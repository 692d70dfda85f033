namespace IPostProcessingQueue
{
    public struct CJob
    {
        /// <summary>
        /// The order of these values matters: new-item counts compare against eWaitingQueue, and
        /// the state is read and written as a raw 4-byte int.
        /// </summary>
        public enum eStates
        {
            STATE_UNKNOWN,
            eWaitingQueue,
            eStarted,
            eWaitingRetry,
            ePropagatedCanceled,
            eWaitingProcessing,
            STATE_PROCESSED_OK,
            STATE_PROCESSED_WITH_WARNING,
            STATE_PROCESSED_WITH_ERROR,
            STATE_FAILED_MIN,
        }
    }

    public enum eItemSource
    {
        ITEM_MUSIC_CBS,
        ITEM_MUSIC_CDTEXT,
        ITEM_MUSIC_CAPTURE,
        ITEM_MUSIC_CAPTURE_MT,
        ITEM_VIDEO_CAPTURE,
        ITEM_VIDEO_FILES,
        ITEM_RADIO_RECORDING,
        ITEM_STREAM_RECORDING,
        ITEM_VIDEO_STREAM_CAPTURE,
    }

    public struct PPInputFile { }
}
