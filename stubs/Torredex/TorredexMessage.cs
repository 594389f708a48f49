// Stand-in for the torredex chat SDK: a chat message (text, or voice with its length).
namespace torredex
{
    public class TorredexMessage
    {
        public TorredexMessageType Type
        {
            get;
            internal set;
        }

        // The user who sent it; set when it is sent.
        public TorredexUser Sender
        {
            get;
            internal set;
        }

        public TorredexChatTarget Receiver
        {
            get;
            internal set;
        }

        public string Text
        {
            get;
            internal set;
        }

        public TorredexMedia Media
        {
            get;
            internal set;
        }

        public static TorredexMessage CreateTextMessage(TorredexChatTarget receiver, string text)
        {
            TorredexMessage message = new TorredexMessage();
            message.Type = TorredexMessageType.Text;
            message.Receiver = receiver;
            message.Text = text;
            return message;
        }
    }
}
