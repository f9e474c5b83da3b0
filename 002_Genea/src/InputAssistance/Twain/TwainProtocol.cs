namespace Genea.InputAssistance.Twain
{
    /// <summary>
    /// Enthält die unterstützte Protokollversion
    /// des Twain Protokolls.
    /// </summary>
    public class TwainProtocol
    {
        /// <summary>
        /// Unterstützte Protokollversion für
        /// den Anwendungsteil von Twain.
        /// </summary>
        public const short Major = 1;

        /// <summary>
        /// Unterstützte Protokollversion für
        /// den Treiberteil von Twain.
        /// </summary>
        public const short Minor = 9;
    }
}
