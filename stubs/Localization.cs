// Stand-in for the shared localization library (Melradex.Software.Shared.Cad.Common.Localization),
// which is not part of this project. The message catalog file is encrypted: this stand-in reads
// none of it and its catalog holds no message, so every lookup returns the caller's fallback text.
namespace Melradex.Software.Shared.Cad.Common.Localization
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// A catalog of messages by id.
    /// </summary>
    public class MelradexMessageCatalog
    {
        private readonly Dictionary<int, string> messages = new Dictionary<int, string>();

        /// <summary>
        /// Would decrypt a catalog from the stream; this stand-in does not decode it and returns a
        /// catalog without messages.
        /// </summary>
        public static MelradexMessageCatalog GetMessageCatalogFromEncryptedStream(Stream stream)
        {
            return new MelradexMessageCatalog();
        }

        /// <summary>
        /// Looks up a message; false when the catalog has none for the id.
        /// </summary>
        public bool TryGetMessage(int id, out string message)
        {
            return this.messages.TryGetValue(id, out message);
        }
    }

    /// <summary>
    /// Gives access to the messages of one catalog.
    /// </summary>
    public class MessagesProvider
    {
        private readonly MelradexMessageCatalog catalog;

        public MessagesProvider(MelradexMessageCatalog catalog)
        {
            this.catalog = catalog;
        }

        /// <summary>
        /// Returns the message with the id, or the fallback when the catalog has none.
        /// </summary>
        public string GetMessage(int id, string fallback)
        {
            string message;
            return this.catalog.TryGetMessage(id, out message) ? message : fallback;
        }
    }

    /// <summary>
    /// The process-wide access to the localized messages.
    /// </summary>
    public class LocalizationProvider
    {
        private readonly MessagesProvider messages;

        private LocalizationProvider(MessagesProvider messages)
        {
            this.messages = messages;
        }

        /// <summary>
        /// Gets the provider made by the last call of Create; null before that.
        /// </summary>
        public static LocalizationProvider Current { get; private set; }

        /// <summary>
        /// Makes the provider for the messages and sets it as Current.
        /// </summary>
        public static LocalizationProvider Create(MessagesProvider messages)
        {
            Current = new LocalizationProvider(messages);
            return Current;
        }

        /// <summary>
        /// Returns the localized message with the id, or the fallback text when there is none.
        /// </summary>
        public string GetLocalizedMelradexMessage(int id, string fallback)
        {
            return this.messages.GetMessage(id, fallback);
        }
    }
}
