/*
 * Defines plain, settable property holders nested in FileExport, one per IFw interface, with the
 * same properties as the service's data-contract classes but no serialization attributes and no
 * change notification. Each holder's CopyValues forwards to FwData.CopyValues, passing its own
 * interface as the second type argument, so the call is made through that interface type rather
 * than the nested class.
 */
using System;
using System.ServiceModel.Description;

namespace Caldavex.Service.FileExport
{
    public class FileExport
    {
        #region Types
        /// <summary>
        /// Username and Password are stored exactly as assigned, with no validation.
        /// </summary>
        public class Credentials : IFwCredentials
        {
            public string Username { get; set; }
            public string Password { get; set; }
            /// <summary>
            /// T must implement IFwData and have a parameterless constructor. Every holder below
            /// repeats this pattern with its own interface type.
            /// </summary>
            public T CopyValues<T>() where T : IFwData, new()
            {
                return FwData.CopyValues<T, IFwCredentials>(this);
            }
        }

        /// <summary>
        /// Implements only IFwIdentity, while the service Identity also implements IFwAccount and
        /// IFwData, so this holder cannot be passed where those interfaces are required.
        /// </summary>
        public class Identity : IFwIdentity
        {
            public string AIPCode { get; set; }
            public string FMSCode { get; set; }
            public string PolicyNumber { get; set; }
            public string TaxIdCode { get; set; }
            public int IntendedHarvestYear { get; set; }
            public T CopyValues<T>() where T : IFwData, new()
            {
                return FwData.CopyValues<T, IFwIdentity>(this);
            }
        }

        public class Crop : IFwCrop
        {
            public string FIPSCountyCode { get; set; }
            public string FIPSStateCode { get; set; }
            public int IntendedHarvestYear { get; set; }
            public string RMACropCode { get; set; }
            public T CopyValues<T>() where T : IFwData, new()
            {
                return FwData.CopyValues<T, IFwCrop>(this);
            }
        }

        /// <summary>
        /// Unlike the service PlantingPolygon, whose FarmName, FSA and Legal properties throw on
        /// every get and set, these are ordinary auto-properties that keep whatever is assigned.
        /// </summary>
        public class PlantingPolygon : IFwPlantingPolygon
        {
            public string CommonName { get; set; }
            public string FarmName { get; set; }
            public string FIPSCountyCode { get; set; }
            public string FIPSStateCode { get; set; }
            public string FSAFarm { get; set; }
            public string FSAField { get; set; }
            public string FSATract { get; set; }
            public decimal InsuredSharePercent { get; set; }
            public int IntendedHarvestYear { get; set; }
            public string LegalSection { get; set; }
            public string LegalTownship { get; set; }
            public string LegalRange { get; set; }
            /// <summary>
            /// Holds any IFwPlantingOccurrence array; the service PlantingPolygons copy it on set
            /// into arrays of their own PlantingOccurrence class.
            /// </summary>
            public IFwPlantingOccurrence[] PlantingOccurrences { get; set; }
            public string RMACropCode { get; set; }
            public string RMAPracticeCode { get; set; }
            public string RMATypeCode { get; set; }
            /// <summary>
            /// Same rule as PlantingOccurrences: the service types copy it into their own
            /// ShareHolder class.
            /// </summary>
            public IFwShareHolder[] ShareHolders { get; set; }
            public string WKTPolygon { get; set; }
            public T CopyValues<T>() where T : IFwData, new()
            {
                return FwData.CopyValues<T, IFwPlantingPolygon>(this);
            }
        }

        /// <summary>
        /// When unset, PlantingDate is DateTime.MinValue and PlantedAcres is zero, so an unset
        /// occurrence cannot be told apart from one explicitly given those values.
        /// </summary>
        public class PlantingOccurrence : IFwPlantingOccurrence
        {
            public decimal PlantedAcres { get; set; }
            public DateTime PlantingDate { get; set; }
            public T CopyValues<T>() where T : IFwData, new()
            {
                return FwData.CopyValues<T, IFwPlantingOccurrence>(this);
            }
        }

        /// <summary>
        /// SharePercent has no range check here, and nothing ties it to the polygon's
        /// InsuredSharePercent.
        /// </summary>
        public class ShareHolder : IFwShareHolder
        {
            public string ShareHolderName { get; set; }
            public decimal SharePercent { get; set; }
            public T CopyValues<T>() where T : IFwData, new()
            {
                return FwData.CopyValues<T, IFwShareHolder>(this);
            }
        }
        #endregion
    }
}
