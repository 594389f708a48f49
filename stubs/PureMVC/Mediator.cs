// Stand-in for PureMVC (PureMVC.Patterns): a mediator, registered by name, told of the notifications it lists.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Mediator : Notifier
    {
        public Mediator()
            : this("Mediator", null)
        {
        }

        // The view component is not kept: no caller reads it back.
        public Mediator(string mediatorName, object viewComponent)
        {
            // PureMVC's Mediator keeps viewComponent as ViewComponent; this one drops it.
            MediatorName = mediatorName ?? "Mediator";
        }

        public string MediatorName { get; private set; }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }
    }
}
