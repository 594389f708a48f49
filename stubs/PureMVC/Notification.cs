// Stand-in for PureMVC (PureMVC.Patterns): a notification with its name and body.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; private set; }

        public object Body { get; private set; }
    }
}
