using MapShots.COM.FODM;

namespace VelviVia;

/// <summary>
/// Reads a file into a card through the loader and callback; Selected and ProgressTotal report the
/// reader's state.
/// </summary>
internal interface IFileReader
{
    bool Selected { get; }

    double ProgressTotal { get; }

    void Read(IfoSummaryLoader3 loader, FODMCallback callback, ICard card);
}
