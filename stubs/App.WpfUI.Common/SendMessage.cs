// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.SendMessage):
// Prism event by which modules hand a message (e.g. an error) to the shell.
using Microsoft.Practices.Prism.Events;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Published to have the shell show a message.
    /// </summary>
    public class SendMessage : CompositePresentationEvent<SendMessagePayload>
    {
    }

    /// <summary>
    /// A message for the shell.
    /// </summary>
    public class SendMessagePayload
    {
        #region Nested Types

        /// <summary>
        /// Kind of message.
        /// </summary>
        public enum MessageType
        {
            /// <summary>Error.</summary>
            Error
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the message text.</summary>
        public string Message { get; set; }

        /// <summary>Gets or sets the kind of message.</summary>
        public MessageType SendMessageType { get; set; }

        #endregion
    }
}
