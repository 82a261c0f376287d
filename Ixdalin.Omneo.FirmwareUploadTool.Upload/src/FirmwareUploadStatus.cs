namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// Status of an upload. Each uploader names the three values its own way; the other names are
    /// aliases of the same values.
    /// </summary>
    public enum FirmwareUploadStatus
    {
        /// <summary>
        /// The upload is running
        /// </summary>
        InProgress = 0,
        Uploading = InProgress,
        OpenConnection = InProgress,
        FirmwareNotify = InProgress,
        FWUS_TRANSFERRING = InProgress,

        /// <summary>
        /// The upload finished successfully
        /// </summary>
        Finished = 1,
        UploadSuccesful = Finished,
        Uploaded = Finished,
        UploadDone = Finished,
        FirmwareUploadEnd = Finished,
        FWUS_COMPLETE = Finished,

        /// <summary>
        /// The upload failed
        /// </summary>
        FinishedWithError = 2,
        UploadFailed = FinishedWithError,
        FailedToUpload = FinishedWithError,
        Failed = FinishedWithError,
        FirmwareUploadError = FinishedWithError,
        FWUS_ERROR = FinishedWithError
    }
}
