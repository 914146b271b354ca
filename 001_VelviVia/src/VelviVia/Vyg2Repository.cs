using System;
using System.IO;
using CNHVoyager2;

namespace VelviVia
{
    /// <summary>
    /// The repository folder at RepositoryPath, read as a card and written through the card
    /// library's CNHV2Repository. Closing it saves the lookup table kept in it.
    /// </summary>
    public class Vyg2Repository : Vyg2Card, IRepository
    {
        public static string RepositoryPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelviVia", "Repository");

        private CNHV2Repository _repository;

        public Vyg2Repository() : base(RepositoryPath)
        {
        }

        public override void OpenCard()
        {
            Directory.CreateDirectory(RepositoryPath);
            _repository = Helper.CreateProgID<CNHV2Repository>("CNHVoyager2.CNHV2Repository");
            _repository.OpenRepository(RepositoryPath);
            base.OpenCard();
        }

        public override void CloseCard()
        {
            base.CloseCard();
            _repository = null;
            Lookup.Save();
        }

        /// <summary>
        /// The repository is read again afterwards, so what was merged in can be read at once.
        /// </summary>
        public void Synchronize(CNHV2Card card)
        {
            _repository.Synchronize(card);
            base.CloseCard();
            base.OpenCard();
        }

        public void SynchronizeSetup(CNHV2SetupCard setupCard)
        {
            _repository.SynchronizeSetup(setupCard);
        }
    }
}
