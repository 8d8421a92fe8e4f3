/*
 * Holds message texts, a message type and a delay as shared settable state, with no behaviour of
 * its own.
 */
namespace JalvoDor.Services
{
    public class MessageService
    {
        public string ErrorMessage { get; set; }
        public string SuccessMessage { get; set; }
        public string InfoMessage { get; set; }
        public string Message { get; set; }
        public string MessageType { get; set; }
        public int Delay { get; set; }
    }
}
