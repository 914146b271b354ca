/*
 * Treats a Voyager 2 card folder as one FODM file and reads it by expanding it into per-item
 * readers. ExtractCardReaders opens the card and walks farms, fields, prescriptions and tasks,
 * adding a reader for each item that qualifies. Read has it build that list, synchronizes the card
 * into the repository, closes the card, and then runs each collected reader. The caller's progress
 * advances by one unit in total, matching ProgressTotal.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;



using MapShots.COM.FODM;
using MapShots.COM.UOM;

using CNHVoyager2;


namespace VelviVia
{
    [ComVisible(true)]
    [ProgId("VelviVia.Vyg2CardFile")]
    [Guid("25866587-CC5D-476F-8A23-F519FF1BE8E7") ]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Vyg2CardFile : IfoFile, IFileReader
    {
        /// <summary>
        /// Created through the "FODM.foProperties" ProgID; the constructor stores a "Path" entry
        /// derived from the card path.
        /// </summary>
        private IfoProperties _properties;

        private string _path;

        public Vyg2CardFile(string path)
        {
            _path = path;

            // Key and Name both come from the last path segment, so path "cards\A1" gives key
            // "crd:A1" and name "A1".
            Key = "crd:" + System.IO.Path.GetFileName(_path);

            Name = System.IO.Path.GetFileName(_path);
            _properties = Helper.CreateProgID<IfoProperties>("FODM.foProperties");
            Helper.Assign(_properties, "Path", _path.TrimEnd(System.IO.Path.GetFileName(_path).ToArray()));
        }

        #region IfoFile Members

        public bool Cartesian => false;

        public string Extension => "";

        public string Folder => "";

        public string FullPath => "";

        public string Key { get; private set; }

        public string Name { get; private set; }

        public string ProjectionCode => "";

        public IfoProperties Properties => _properties;

        public bool Selected { get; set; }

        public object Tag { get; set; }
        #endregion

        /// <summary>
        /// Equals the single Increment(1.0) made at the end of Read.
        /// </summary>
        public double ProgressTotal => 1.0;

        void IFileReader.Read(IfoSummaryLoader3 loader, FODMCallback callback, ICard card)
        {
            // Throws InvalidCastException if the card is not a Vyg2Repository.
            Vyg2Repository repository = (Vyg2Repository)card;

            List<IFileReader> readers = new List<IFileReader>();
            Vyg2Card v2card = ExtractCardReaders(_path, readers);
            try
            {
                // The finally block closes the card even when synchronization throws, and in that
                // case the collected readers never run.
                v2card.SynchronizeTo(repository);
            }
            finally
            {
                v2card.CloseCard();
            }

            // Child readers get a separate callback built from null rather than the caller's, so
            // the caller only sees the one increment below.
            FODMCallback cb = new FODMCallback(null);
            foreach (var reader in readers)
            {
                reader.Read(loader, cb, card);
            }
            callback.Increment(1.0);

        }

        // Opens the card at sFolder, adds its readers to readers and returns the open card, which
        // the caller closes.
        internal static Vyg2Card ExtractCardReaders(string sFolder, List<IFileReader> readers, FODMCallback callback = null)
        {
            Vyg2Card v2card = new Vyg2Card(sFolder);
            v2card.OpenCard();

            // This first pass counts every task on the card, so the progress total matches the
            // one-per-task increments in the second pass.
            if (callback!=null)
            {
                int tasks = 0;
                foreach (CNHV2Farm farm in v2card.FarmCollection)
                {
                    foreach (CNHV2Field field in farm.FieldCollection)
                    {
                        tasks += field.TaskCollection.Count;
                    }
                }
                // For example, two fields with 3 and 4 tasks give a total of 7, and progress
                // reaches 7 after the loop.
                callback.StartProgress(FODM_ProgressTypes.FODM_spTASKS, 0, tasks);
            }


            foreach (CNHV2Farm v2farm in v2card.FarmCollection)
            {
                foreach (CNHV2Field v2field in v2farm.FieldCollection)
                {
                    if (Vy2FieldFile.IsInteresting(v2field)) { readers.Add(new Vy2FieldFile(v2card, v2farm, v2field)); }

                    foreach (CNHV2Prescription v2rx in v2field.PrescriptionCollection)
                    {
                        if (Vy2RxFile.IsInteresting(v2rx)) { readers.Add(new Vy2RxFile(v2card, v2farm, v2field, v2rx)); }
                    }

                    foreach (CNHV2Task v2task in v2field.TaskCollection)
                    {
                        // One task can add both a marker reader and a task reader, with the marker
                        // reader added first.
                        if (Helper.GetMarkerLogDatasets(v2task).Any())
                        {
                            readers.Add(new Vy2MarkerFile(v2card, v2farm, v2field, v2task));
                        }
                        if (Vy2TaskFile.IsInteresting(v2task)) { readers.Add(new Vy2TaskFile(v2card, v2farm, v2field, v2task)); }
                        if (callback!=null) { callback.Increment(1); }
                    }

                }
            }

            return v2card;
        }

    }


}
