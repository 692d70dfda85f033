namespace IPostProcessingQueue
{
    public struct CJob
    {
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
}
