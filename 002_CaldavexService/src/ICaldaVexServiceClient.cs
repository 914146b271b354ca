/*
 * Declares the contracts for a client that queries insured crops for an account and submits
 * planting data for it. Every data shape derives from IFwData, and polygons nest planting
 * occurrences and shareholders as arrays.
 */
using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Caldavex.Service
{
    /// <summary>
    /// Has no members, so it works as a marker: Query and Submit accept either IFwCredentials or
    /// IFwIdentity through it.
    /// </summary>
    public interface IFwAccount
    {
    }

    public interface IFwCredentials : IFwAccount, IFwData
    {
        string Username { get; set; }
        string Password { get; set; }
    }

    public interface IFwCrop : IFwData
    {
        string FIPSCountyCode { get; set; }
        string FIPSStateCode { get; set; }
        int IntendedHarvestYear { get; set; }
        string RMACropCode { get; set; }
    }

    public interface IFwData
    {
        /// <summary>
        /// The new() constraint requires T to have a public parameterless constructor, so an
        /// implementation can create the target instance itself.
        /// </summary>
        T CopyValues<T>() where T : IFwData, new();
    }

    public interface IFwIdentity : IFwAccount, IFwData
    {
        string AIPCode { get; set; }
        string FMSCode { get; set; }
        string PolicyNumber { get; set; }
        string TaxIdCode { get; set; }
        int IntendedHarvestYear { get; set; }
    }

    public interface IFwPlantingOccurrence : IFwData
    {
        decimal PlantedAcres { get; set; }
        DateTime PlantingDate { get; set; }
    }

    public interface IFwPlantingPolygon : IFwData
    {
        string CommonName { get; set; }
        string FarmName { get; set; }
        string FIPSCountyCode { get; set; }
        string FIPSStateCode { get; set; }
        string FSAFarm { get; set; }
        string FSAField { get; set; }
        string FSATract { get; set; }
        decimal InsuredSharePercent { get; set; }
        int IntendedHarvestYear { get; set; }
        string LegalSection { get; set; }
        string LegalTownship { get; set; }
        string LegalRange { get; set; }
        /// <summary>
        /// A polygon holds its own arrays of occurrences and shareholders, so a single polygon can
        /// carry several plantings and share splits.
        /// </summary>
        IFwPlantingOccurrence[] PlantingOccurrences { get; set; }
        string RMACropCode { get; set; }
        string RMAPracticeCode { get; set; }
        string RMATypeCode { get; set; }
        IFwShareHolder[] ShareHolders { get; set; }
        string WKTPolygon { get; set; }
    }

    public interface IFwServiceClient
    {
        /// <summary>
        /// A caller who omits Year passes 0; the meaning of 0 is left to the implementation.
        /// </summary>
        IFwCrop[] Query(IFwAccount Account, int Year = 0);
        /// <summary>
        /// Besides the int result, every implementation must assign ResponseMessage before
        /// returning, because it is an out parameter.
        /// </summary>
        int Submit(IFwAccount Account, IFwPlantingPolygon[] PlantingData, out string ResponseMessage);
    }

    public interface IFwShareHolder : IFwData
    {
        string ShareHolderName { get; set; }
        decimal SharePercent { get; set; }
    }

    public interface IFwSystemFault : IFwData
    {
        string Id { get; set; }
        string Message { get; set; }
    }

    public interface IFwValidationDetail : IFwData
    {
        string Key { get; set; }
        string Message { get; set; }
        string Tag { get; set; }
    }

    public interface IFwValidationFault : IFwData
    {
        IFwValidationDetail[] Details { get; set; }
    }
}
