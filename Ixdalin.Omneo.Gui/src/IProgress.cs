namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// What a ThWorkerFunction sees of the progress dialog that runs it.
    /// </summary>
    public interface IProgress
    {
        /// <summary>
        /// Gets a value indicating whether the user asked to abort; the worker checks it and returns.
        /// </summary>
        bool Aborted { get; }

        /// <summary>
        /// Gets or sets the result of the work, read by the caller after the dialog closed.
        /// </summary>
        object ReturnValue { get; set; }

        /// <summary>
        /// Shows what the worker does now.
        /// </summary>
        void SetAction(string action);

        /// <summary>
        /// Reports the work done; the dialog closes with OK when the worker returns.
        /// </summary>
        void Ready();

        /// <summary>
        /// Reports the work done with a closing text (available as the dialog's ErrorText).
        /// </summary>
        void Ready(string text);
    }
}
