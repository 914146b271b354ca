/*
 * Card that can be opened, closed, and synchronized into a repository.
 */
namespace VelviVia;

internal interface ICard
{
    void OpenCard();

    void CloseCard();

    void SynchronizeTo(IRepository repository);
}
