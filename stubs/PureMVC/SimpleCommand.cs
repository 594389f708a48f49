// Stand-in for PureMVC (PureMVC.Patterns): a command, made anew and executed each time its notification is sent.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class SimpleCommand : Notifier
    {
        public virtual void Execute(INotification notification)
        {
        }
    }
}
