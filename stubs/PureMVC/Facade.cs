// Stand-in for PureMVC (PureMVC.Patterns): the facade singleton holding the command map and the mediator map.
using System;
using PureMVC.Core;

namespace PureMVC.Patterns
{
    public class Facade
    {
        // Set by a subclass to make itself the singleton; else the first use of Instance makes a plain facade.
        protected static Facade m_instance;

        private readonly Controller m_controller = new Controller();

        private readonly View m_view = new View();

        protected Facade()
        {
            InitializeController();
        }

        public static Facade Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new Facade();
                }
                return m_instance;
            }
        }

        // Where a subclass registers its commands.
        protected virtual void InitializeController()
        {
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            m_controller.RegisterCommand(notificationName, commandType);
        }

        public void RemoveCommand(string notificationName)
        {
            m_controller.RemoveCommand(notificationName);
        }

        public void RegisterMediator(Mediator mediator)
        {
            m_view.RegisterMediator(mediator);
        }

        public Mediator RemoveMediator(string mediatorName)
        {
            return m_view.RemoveMediator(mediatorName);
        }

        // Runs the command registered under the name, then calls HandleNotification of each mediator that listed the name
        // when the notification was sent.
        public void SendNotification(string notificationName, object body = null)
        {
            Notification notification = new Notification(notificationName, body);
            Mediator[] interested = m_view.InterestedIn(notificationName);
            m_controller.ExecuteCommand(notification);
            foreach (Mediator mediator in interested)
            {
                mediator.HandleNotification(notification);
            }
        }
    }
}
