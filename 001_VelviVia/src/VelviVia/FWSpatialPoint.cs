using System.Collections.Generic;
using System.Linq;
using CNHVoyager2;

namespace VelviVia
{
  /// <summary>
  /// A spatial point, specified by latitude and longitude.
  /// </summary>
  public class FWSpatialPoint
  {
    /// <summary>
    /// Gets or sets the latitude, in decimal degrees, of this <see cref="FWSpatialPoint"/>.
    /// </summary>
    public double Latitude { get; set; }

    /// <summary>
    /// Gets or sets the longitude, in decimal degrees, of this <see cref="FWSpatialPoint"/>.
    /// </summary>
    public double Longitude { get; set; }

    /// <summary>
    /// Creates this object from the provided CNH object.
    /// </summary>
    /// <param name="cnhPoint">The CNH spatial point object.</param>
    /// <returns>a <see cref="FWSpatialPoint"/> object.</returns>
    public static FWSpatialPoint Create(ICNHV2SpatialPoint cnhPoint)
    {
      // Null input gives null rather than a point at 0,0, so an absent point stays distinguishable
      // from a real one.
      if (cnhPoint == null) return null;
      // Coordinates are copied as given, with no range check or normalisation.
      return new FWSpatialPoint()
      {
        Latitude = cnhPoint.Latitude,
        Longitude = cnhPoint.Longitude
      };
    }

    /// <summary>
    /// Creates a list fo this object from the provided CNH collection.
    /// </summary>
    /// <param name="cnhPoints">The CNH spatial points collection.</param>
    /// <returns>a list of <see cref="FWSpatialPoint"/> objects or null.</returns>
    public static IList<FWSpatialPoint> CreateList(ICNHV2SpatialPointColl cnhPoints)
    {
      // Null collection gives null; an empty one gives an empty list.
      if (cnhPoints == null) return null;
      List<FWSpatialPoint> fwPoints = new List<FWSpatialPoint>();
      foreach (ICNHV2SpatialPoint cnhPoint in cnhPoints)
      {
        // Order is kept as enumerated, which matters since polygon outlines depend on point
        // sequence; null elements stay in the list as null.
        fwPoints.Add(FWSpatialPoint.Create(cnhPoint));
      }
      return fwPoints;
    }
  }
}
