// Stand-in for PureMVC (PureMVC.Interfaces): what a notification carries to commands and mediators.
namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }

        object Body { get; }
    }
}
