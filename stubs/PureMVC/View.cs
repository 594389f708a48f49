// Stand-in for PureMVC (PureMVC.Core): the mediator map, with the notifications each mediator listed when it was registered.
using System.Collections.Generic;
using PureMVC.Patterns;

namespace PureMVC.Core
{
    public class View
    {
        private readonly Dictionary<string, Mediator> m_mediatorMap = new Dictionary<string, Mediator>();

        // Per notification name, the interested mediators in the order they were registered.
        private readonly Dictionary<string, List<Mediator>> m_observerMap = new Dictionary<string, List<Mediator>>();

        // A mediator whose name is already registered is not registered again.
        public void RegisterMediator(Mediator mediator)
        {
            if (m_mediatorMap.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            m_mediatorMap[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests == null)
            {
                return;
            }
            foreach (string name in interests)
            {
                List<Mediator> observers;
                if (!m_observerMap.TryGetValue(name, out observers))
                {
                    observers = new List<Mediator>();
                    m_observerMap[name] = observers;
                }
                if (!observers.Contains(mediator))
                {
                    observers.Add(mediator);
                }
            }
        }

        public Mediator RemoveMediator(string mediatorName)
        {
            Mediator mediator;
            if (!m_mediatorMap.TryGetValue(mediatorName, out mediator))
            {
                return null;
            }
            m_mediatorMap.Remove(mediatorName);
            foreach (List<Mediator> observers in m_observerMap.Values)
            {
                observers.Remove(mediator);
            }
            return mediator;
        }

        // The mediators interested in the notification, copied, so that mediators registered or removed while it is
        // handled do not change who hears it.
        public Mediator[] InterestedIn(string notificationName)
        {
            List<Mediator> observers;
            return m_observerMap.TryGetValue(notificationName, out observers) ? observers.ToArray() : new Mediator[0];
        }
    }
}
