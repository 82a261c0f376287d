using System;

namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// A status text a main form sends while it initializes, shown on the splash screen.
    /// </summary>
    public class ProgressMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance with the status text.
        /// </summary>
        public ProgressMessageEventArgs(string message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Gets the status text; empty clears the status.
        /// </summary>
        public string Message { get; private set; }
    }
}
