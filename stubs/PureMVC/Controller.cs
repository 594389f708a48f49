// Stand-in for PureMVC (PureMVC.Core): the command map, which runs the command registered under a notification's name.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
    public class Controller
    {
        private readonly Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();

        public void RegisterCommand(string notificationName, Type commandType)
        {
            m_commandMap[notificationName] = commandType;
        }

        public void RemoveCommand(string notificationName)
        {
            m_commandMap.Remove(notificationName);
        }

        // Makes a new instance of the command registered under the name, if any, and executes it.
        public void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (!m_commandMap.TryGetValue(notification.Name, out commandType))
            {
                return;
            }
            SimpleCommand command = (SimpleCommand)Activator.CreateInstance(commandType);
            command.Execute(notification);
        }
    }
}
