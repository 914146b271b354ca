/*
 * Exposes the Voyager reader to the host as a COM object implementing IfoFODD. Context decides the
 * path. "Vault Import" lists *.cn1 directories and reads straight from a Vyg2Repository. Other
 * contexts extract card readers from a Voyager 2 folder into _card, then either read that card
 * directly or first synchronize it into the repository and read from there. Because _card is set
 * only by ValidateFolder, ReadFiles depends on that call having run first outside vault imports.
 * Failures other than cancellation are logged, shown in a message box, and reported as false.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MapShots.COM.FODM;
using fn = System.IO.Path;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using MapShots.COM.UOM;
using ZalnoLio.FODD;

namespace VelviVia
{
    /// <summary>
    /// ProgId and Guid fix the COM identity, and AutoDispatch exposes the public members to
    /// late-bound callers. FODMDescription declares the reader's captions and the domain, operator
    /// and product data filters.
    /// </summary>
    [ProgId("VelviVia.Reader")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    // GUID for Reader interface
    [Guid("AF3E99BB-1C79-49FC-8E76-78BB6DF80955")]
    [FODMDescription("Reader", "Voyager Files", "Voyager Data", FODM_DataFilters.dfDomains | FODM_DataFilters.dfOperators | FODM_DataFilters.dfProducts)]
    public class Reader : IfoFODD
    {
        /// <summary>
        /// Win32 icon-style flag passed to the MessageBox import below.
        /// </summary>
        private const int MB_ICONERROR = 0x10;

        [DllImport("user32.dll", EntryPoint = "MessageBox", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int MessageBox(HandleRef hWnd, string text, string caption, int type);

        #region Constructor

        public Reader()
        {
            // Cleanup any remnants from previous execution
            Helper.CleanupTempFiles();

            // Make sure we are using the right folder for our shared DLLs
            DLLHelper.SetDirectory();

            // Create temporary folder for storage of processed voyager files
            Directory.CreateDirectory(Helper.GetTempPath());
        }
        #endregion Constructor

        #region IfoFODD

        /// <summary>Are the advanced options updateable?</summary>
        public bool CanAdvanced
        {
            get { return true; }
        }

        /// <summary>Can products be selected for import?</summary>
        public bool CanSelectProducts
        {
            get { return false; } // NOT SUPPORTED
        }

        /// <summary>Can sensors be setup for import?</summary>
        public bool CanSetSensors
        {
            get { return false; } // NOT SUPPORTED
        }

        /// <summary>Can the data be summarized?</summary>
        public bool CanSummarize
        {
            get { return false; }  // NOT SUPPORTED
        }

        /// <summary>Parameterized string describing the reader's context.</summary>
        public string Context { get; set; }

        /// <summary>ISO3166-1 genericized language name</summary>
        public string Language { get; set; }

        /// <summary>Load the device properties and file selectors into the library.</summary>
        public bool LoadDeviceProperties(IfoDeviceLoader loader)
        {
            // Set before the properties are added. The eight device properties all start with
            // empty default values.
            loader.OverwriteReportedTotals = false;
            loader.AddDeviceProperty("Grower", "Grower", "");
            loader.AddDeviceProperty("Task", "Task", "");
            loader.AddDeviceProperty("Commodity", "Commodity", "");
            loader.AddDeviceProperty("Farm", "Farm", "");
            loader.AddDeviceProperty("Field", "Field", "");
            loader.AddDeviceProperty("Load", "Load", "");
            loader.AddDeviceProperty("Operator", "Operator", "");
            loader.AddDeviceProperty("SerialNumber", "Serial Number", "");

            // The comparison is exact and case-sensitive. A vault import shows each card by one
            // wide Path column, while other contexts show seven narrower descriptive columns.
            if (Context == "Vault Import")
            {
                loader.AddFilesProperty("Path", "Path", 320, FODM_ColumnAlignments.calLeft, true);
            }
            else
            {
                loader.AddFilesProperty("Type", "Type", 70, FODM_ColumnAlignments.calLeft, true);
                loader.AddFilesProperty("Grower", "Grower", 100, FODM_ColumnAlignments.calLeft, true);
                loader.AddFilesProperty("Farm", "Farm", 100, FODM_ColumnAlignments.calLeft, true);
                loader.AddFilesProperty("Field", "Field", 120, FODM_ColumnAlignments.calLeft, true);
                loader.AddFilesProperty("Crop", "Crop", 70, FODM_ColumnAlignments.calLeft, true);
                loader.AddFilesProperty("Status", "Status", 70, FODM_ColumnAlignments.calLeft, true);
                loader.AddFilesProperty("StartTime", "Start Time", 80, FODM_ColumnAlignments.calLeft, true);
            }
            return true;
        }

        /// <summary>Can the FODD import multiple files at one time?</summary>
        public bool MultiSelect
        {
            get { return true; }
        }

        /// <summary>Name of the reader</summary>
        public string Name
        {
            get { return "CNH Voyager 2 FODD"; }
        }

        /// <summary>Import data into the local database.</summary>
        public bool ReadFiles(IfoSummaryLoader oSummaryLoader, IfoFiles oFiles, IfoCallBack oCallBack)
        {
            DebugLog.Log("Reading files.");
            bool result = false;
            try
            {
                FODMCallback callback = new FODMCallback(oCallBack);
                IfoSummaryLoader3 summaryLoader = (IfoSummaryLoader3)oSummaryLoader;

                // The bar spans the summed ProgressTotal of selected files only; for example,
                // totals 100 and 50 give a 0–150 range.
                double total = 0;
                foreach (IFileReader file in oFiles)
                {
                    if (file.Selected)
                    {
                        total += file.ProgressTotal;
                    }
                }

                callback.StartProgress(FODM_ProgressTypes.ptString, 0, total);
                // Every selected file reads from this one ICard. Which object it is depends on
                // Context and the NoSynchronize setting.
                ICard reader = null;
                if (Context == "Vault Import")
                {
                    // importing into the repository goes directly to the repository
                    Vyg2Repository repos = new Vyg2Repository();
                    repos.OpenCard();
                    reader = repos;
                }
                else if (Context == "Repository Import"
                    || Properties.Settings.Default.NoSynchronize)
                {
                    // importing into repositories does not require synchronization
                    _card.OpenCard();
                    reader = _card;
                }
                else
                {
                    // this will synchronize the card to the repository
                    Vyg2Repository repos = new Vyg2Repository();
                    repos.OpenCard();
                    _card.OpenCard();
                    // Both cards are closed even if synchronization throws. The repository is then
                    // reopened because reading needs it open.
                    try
                    {
                        _card.SynchronizeTo(repos);
                    }
                    finally
                    {
                        _card.CloseCard();
                        repos.CloseCard();
                    }

                    // reopen for reading
                    repos.OpenCard();
                    reader = repos;
                }

                try
                {
                    foreach (IFileReader file in oFiles)
                    {
                        if (file.Selected)
                        {
                            // Each file reports progress from 0, relative to Offset, and Offset
                            // then moves past that file's share. With totals 100 and 50, the
                            // second file starts at 100.
                            callback.Progress(0);
                            // prepare database and start processing
                            file.Read(summaryLoader, callback, reader);
                            callback.Offset += file.ProgressTotal;

                        }
                    }
                }
                finally
                {
                    //close database
                    reader.CloseCard();
                }

                DebugLog.Log("Reading files complete.");

                // memory management leaves huge leaks if we don't do this when asked
                GC.Collect();
                GC.WaitForPendingFinalizers();

                // result becomes true only after every selected file has been read and the card
                // closed. On any exception, EndProgress is skipped here.
                result = true;

                callback.EndProgress();
            }
            catch (CanceledException)
            {
                DebugLog.Log("Reading files has been canceled by the user.");
            }
            catch (Exception ex)
            {
                // A null owner handle, so the error box has no parent window.
                MessageBox(new HandleRef(null, IntPtr.Zero), ex.ToString(), "CNH Voyager 2 Error", MB_ICONERROR);
                DebugLog.Log("Reading files has caused an exception:");
                DebugLog.Log(ex.ToString());
            }
            return result;
        }

        /// <summary>Display the file Reader's advanced Setup dialog.</summary>
        public bool ShowAdvanced()
        {
            // The second argument is true when Context is null or empty. The method returns true
            // only when the dialog closes with OK.
            bool monitorSupported = true;
            using (AdvancedSetupForm dialog = new AdvancedSetupForm(monitorSupported, string.IsNullOrEmpty(Context)))
            {
                return dialog.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>Setup sensors to import.</summary>
        public bool ShowSummary()
        {
            return false; // NOT SUPPORTED
        }

        /// <summary>Name used to reference the reader for synchronization.</summary>
        public string SyncName
        {
            get { return "VelviVia"; }
        }

        /// <summary>Gets files to import from the selected folder.</summary>
        public bool ValidateFolder(IfoDeviceLoader oDeviceLoader, string sFolder, IfoCallBack oCallBack)
        {
            DebugLog.Log(ToString(), "Validating folder.");
            bool result = false;
            FODMCallback callback = new FODMCallback(oCallBack);
            try
            {
                // Cleared first, so a card from an earlier validation is not reused when this
                // folder yields none.
                _card = null;
                if (Context == "Vault Import")
                {
                    // validating a vault is an entirely different process
                    DebugLog.Log(ToString(), "Validating vault folder.");
                    ValidateVaultFolder(oDeviceLoader, sFolder, callback);
                }
                else if (Directory.Exists(fn.Combine(sFolder, "shared")))
                {
                    DebugLog.Log(ToString(), string.Format("Validating Voyager 2 folder [{0}]", sFolder));
                    ValidateVoyager2Folder(oDeviceLoader, sFolder, callback);
                }
                else if (Directory.Exists(fn.Combine(sFolder, "farms")))
                {
                    DebugLog.Log(ToString(), "Validating Voyager 1 folder.");
                    // A single-step progress range from 0 to 1, completed by the one Increment
                    // after the call.
                    callback.StartProgress(FODM_ProgressTypes.ptPercent, 0.0d, 1.0d);
                    ValidateVoyager1Folder(oDeviceLoader, sFolder, callback);
                    callback.Increment(1);
                }

                if (_card != null)
                {
                    // The card stays referenced but closed; ReadFiles reopens it.
                    _card.CloseCard();
                }

                result = true;
                DebugLog.Log(ToString(), "Validating folders complete.");
            }
            catch (CanceledException)
            {
                DebugLog.Log("Validating folder has been canceled by the user.");
            }
            catch (Exception ex)
            {
                MessageBox(new HandleRef(null, IntPtr.Zero), ex.ToString(), "CNH Voyager 2 Error", MB_ICONERROR);
                DebugLog.Log("Validating folder has caused an exception:");
                DebugLog.Log(ex.ToString());
            }

            // memory management leaves huge leaks if we don't do this when asked
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Runs on every path, including failure and cancellation, unlike in ReadFiles.
            callback.EndProgress();
            return result;
        }

        /// <summary>
        /// The pattern is a case-insensitive regex tested against the file name only, and it is not
        /// anchored: "\.txt$" matches "A.TXT", but "txt" also matches "atxtb.dat". A missing folder
        /// yields an empty sequence; otherwise the files are enumerated lazily, when the result is
        /// iterated.
        /// </summary>
        private IEnumerable<string> FindFiles(string path, string filePattern)
        {
            if (!Directory.Exists(path))
            {
                return Enumerable.Empty<string>();
            }

            // parse pattern as regex
            var fileRegex = new Regex(filePattern, RegexOptions.IgnoreCase);

            return from file in Directory.EnumerateFiles(path)
                   let name = fn.GetFileName(file)
                   where fileRegex.IsMatch(name)
                   select file;
        }

        private void ValidateVoyager1Folder(IfoDeviceLoader oDeviceLoader, string sFolder, FODMCallback callback)
        {
        }

        private void ValidateVoyager2Folder(IfoDeviceLoader oDeviceLoader, string sFolder, FODMCallback callback)
        {
            try
            {
                List<IFileReader> readers = new List<IFileReader>();

                // Fills readers with one entry per importable item and returns the card that
                // ReadFiles will open later.
                _card = Vyg2CardFile.ExtractCardReaders(sFolder, readers, callback);

                foreach (IfoFile reader in readers)
                {
                    oDeviceLoader.Device.Files.Add(reader);
                }
            }
            catch (Exception e)
            {
                DebugLog.Log(e.ToString());
            }
        }

        private void ValidateVaultFolder(IfoDeviceLoader oDeviceLoader, string sFolder, FODMCallback callback)
        {
            // Matches directories, not files, named *.cn1 at any depth. The query is lazy, so
            // Count() and the loop below each walk the tree separately.
            IEnumerable<string> files = Directory.EnumerateDirectories(sFolder, "*.cn1", SearchOption.AllDirectories);

            callback.StartProgress(FODM_ProgressTypes.ptPercent, 0.0d, files.Count());
            foreach (string file in files)
            {
                // Each matching directory path becomes one Vyg2CardFile entry in the device's file
                // list.
                oDeviceLoader.Device.Files.Add(new Vyg2CardFile(file));
                callback.Increment(1);
            }
        }

        /// <summary>Version number for the our reader.</summary>
        public string Version
        {
            get { return Helper.GetCurrentVersion(); }
        }
        #endregion


        #region members
        /// <summary>
        /// The card found by the most recent ValidateFolder call; null until a Voyager 2 folder is
        /// validated successfully.
        /// </summary>
        private ICard _card;
        #endregion
    }
}
