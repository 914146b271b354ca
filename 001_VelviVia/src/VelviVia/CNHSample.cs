using CNHVoyager2;

namespace VelviVia
{
  /// <summary>
  /// Represents a sample collected as part of a dataset such as a yield dataset.
  /// </summary>
  public class CNHSample
  {
    /// <summary>
    /// Gets or sets the dataset the sample belongs to.
    /// </summary>
    public CNHVoyager2.ICNHV2Dataset Dataset { get; set; }

    /// <summary>
    /// Holds the vendor sample object itself, not a copy, so reads reach back into the vendor
    /// interface.
    /// </summary>
    public CNHVoyager2.ICNHV2DatasetSample Sample { get; set; }
  }
}
