using CNHVoyager2;

namespace VelviVia
{
    /// <summary>
    /// A setup card being written at a folder through the card library's CNHV2SetupCard.
    /// WriteCard stores it and synchronizes the same setup into the repository.
    /// </summary>
    public class Vyg2SetupCard
    {
        private readonly CNHV2SetupCard _card;

        public Vyg2SetupCard(string path)
        {
            _card = Helper.CreateProgID<CNHV2SetupCard>("CNHVoyager2.CNHV2SetupCard");
            _card.OpenCard(path);
        }

        public CNHV2SetupGrowerColl SetupGrowerCollection => _card.SetupGrowerCollection;

        public CNHV2SetupFarmColl SetupFarmCollection => _card.SetupFarmCollection;

        public CNHV2SetupOperatorColl SetupOperatorCollection => _card.SetupOperatorCollection;

        public CNHV2SetupProductColl SetupProductCollection => _card.SetupProductCollection;

        public ICNHV2SetupMarkerColl SetupMarkerCollection => _card.SetupMarkerCollection;

        public ICNHV2SetupTagColl SetupTagCollection => _card.SetupTagCollection;

        public void WriteCard(IRepository repository)
        {
            _card.WriteCard();
            repository.SynchronizeSetup(_card);
        }
    }
}
