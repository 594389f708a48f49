// Stand-in for PureMVC (PureMVC.Patterns): the base of mediators and commands, which reach the facade and send notifications.
namespace PureMVC.Patterns
{
    public class Notifier
    {
        // The facade in use now, looked up on each call, so that a facade set up after this object was made is the one reached.
        protected Facade Facade
        {
            get { return PureMVC.Patterns.Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName, object body = null)
        {
            Facade.SendNotification(notificationName, body);
        }
    }
}
