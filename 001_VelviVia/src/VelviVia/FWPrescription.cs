using System;
using System.Collections.Generic;
using System.Linq;
using CNHVoyager2;

namespace VelviVia
{
  /// <summary>
  /// Represents a CNH prescription.
  /// </summary>
  public class FWPrescription
  {
    /// <summary>
    /// Gets the collection of custom attributes associated with this prescription.
    /// </summary>
    public IList<FWAttribute> AttributeCollection { get; set; }

    /// <summary>
    /// Gets the date on which this prescription was created.
    /// </summary>
    public DateTime DateCreated { get; set; }

    /// <summary>
    /// Gets or sets the default application rate for this prescription.
    /// </summary>
    public double DefaultApplicationRate { get; set; }

    /// <summary>
    /// Gets or sets the name of this prescription.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the type of this prescription.
    /// </summary>
    public CNHV2PrescriptionType PrescriptionType { get; set; }

    /// <summary>
    /// Gets or sets the product form.
    /// </summary>
    public CNHV2ProductForm ProductForm { get; set; }

    /// <summary>
    /// Gets or sets the product SUID.
    /// </summary>
    public string ProductSUID { get; set; }

    /// <summary>
    /// Gets the spatial grid object.
    /// </summary>
    public FWSpatialGrid SpatialGrid { get; set; }

    /// <summary>
    /// Gets the spatial coverage polygon object.
    /// </summary>
    public IList<FWSpatialPolygon> SpatialPolygonCollection { get; set; }

    /// <summary>
    /// Gets or sets the SUID of this prescription.
    /// </summary>
    public string SUID { get; set; }

    /// <summary>
    /// Creates this object from the provided CNH object.
    /// </summary>
    /// <param name="cnhRx">The CNH prescription object.</param>
    /// <returns><see cref="FWPrescription"/> object.</returns>
    public static FWPrescription Create(ICNHV2Prescription cnhRx)
    {
      // Null input gives null; every nested field below is also null-tolerant, so a partial
      // prescription converts without throwing.
      if (cnhRx == null) return null;
      // All nested collections and the grid are converted now, so the result no longer reads from
      // the vendor objects afterwards. AttributeCollection, SpatialGrid and
      // SpatialPolygonCollection can each be null independently, while value-type fields such as
      // DateCreated and DefaultApplicationRate always receive whatever the source reports.
      return new FWPrescription() {
        AttributeCollection = FWAttribute.CreateList(cnhRx.AttributeCollection),
        DateCreated = cnhRx.DateCreated,
        DefaultApplicationRate = cnhRx.DefaultApplicationRate,
        Name = cnhRx.Name,
        PrescriptionType = cnhRx.PrescriptionType,
        ProductForm = cnhRx.ProductForm,
        ProductSUID = cnhRx.ProductSUID,
        SpatialGrid = FWSpatialGrid.Create(cnhRx.SpatialGrid),
        SpatialPolygonCollection = FWSpatialPolygon.CreateList(cnhRx.SpatialPolygonCollection),
        SUID = cnhRx.SUID
      };
    }
  }
}
