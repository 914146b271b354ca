using CNHVoyager2;

namespace VelviVia;

/// <summary>
/// The repository that cards are synchronized into: work data by card, setup data by setup card.
/// </summary>
public interface IRepository
{
    void Synchronize(CNHV2Card card);

    void SynchronizeSetup(CNHV2SetupCard setupCard);
}
