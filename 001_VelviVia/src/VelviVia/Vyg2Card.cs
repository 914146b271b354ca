/*
 * Wraps a card folder in the card library's CNHV2Card object, which OpenCard creates by ProgID and
 * CloseCard releases through COM. The object is held in _card between those two calls, and
 * SynchronizeTo, FarmCollection and the SUID lookups all read it, so each needs OpenCard first.
 * Before OpenCard and after CloseCard, _card is null. Each lookup casts one card collection and
 * returns the first item whose SUID equals the given string, or null when none matches.
 */
using System.Linq;
using System.Runtime.InteropServices;
using CNHVoyager2;

namespace VelviVia
{
    /// <summary>
    /// A Voyager 2 card folder read through the card library's CNHV2Card. OpenCard loads the card
    /// and CloseCard releases it; the lookups search the card's collections by SUID.
    /// </summary>
    public class Vyg2Card : ICard
    {
        private readonly string _path;
        /// <summary>
        /// Set by OpenCard and cleared by CloseCard; Vyg2Repository also closes and reopens it
        /// through base calls after a synchronize.
        /// </summary>
        private CNHV2Card _card;

        public Vyg2Card(string path)
        {
            _path = path;
        }

        public virtual void OpenCard()
        {
            _card = Helper.CreateProgID<CNHV2Card>("CNHVoyager2.CNHV2Card");
            _card.OpenCard(_path);
        }

        public virtual void CloseCard()
        {
            if (_card != null && Marshal.IsComObject(_card))
                Marshal.ReleaseComObject(_card);
            _card = null;
        }

        public void SynchronizeTo(IRepository repository)
        {
            repository.Synchronize(_card);
        }

        public CNHV2FarmColl FarmCollection => _card.FarmCollection;

        public CNHV2Farm GetFarm(string suid)
        {
            return _card.FarmCollection.Cast<CNHV2Farm>().FirstOrDefault(o => o.SUID == suid);
        }

        /// <summary>
        /// Reads only the farm's own GrowerSUID and GrowerName and never touches _card, so it also
        /// works before OpenCard or after CloseCard.
        /// </summary>
        public Vyg2Grower GetGrower(ICNHV2Farm farm)
        {
            return new Vyg2Grower(farm.GrowerSUID, farm.GrowerName);
        }

        public CNHV2Grower GetGrower(string suid)
        {
            return _card.GrowerCollection.Cast<CNHV2Grower>().FirstOrDefault(o => o.SUID == suid);
        }

        public CNHV2Operator GetOperator(string suid)
        {
            return _card.OperatorCollection.Cast<CNHV2Operator>().FirstOrDefault(o => o.SUID == suid);
        }

        public CNHV2Product GetProduct(string suid)
        {
            return _card.ProductCollection.Cast<CNHV2Product>().FirstOrDefault(o => o.SUID == suid);
        }

        public ICNHV2Tag GetTag(string suid)
        {
            return _card.TagCollection.Cast<ICNHV2Tag>().FirstOrDefault(o => o.SUID == suid);
        }
    }
}
