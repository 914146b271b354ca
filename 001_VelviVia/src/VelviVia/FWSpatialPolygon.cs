using System;
using System.Collections.Generic;
using System.Linq;
using CNHVoyager2;

namespace VelviVia
{
  /// <summary>
  /// A spatial polygon object.
  /// </summary>
  public class FWSpatialPolygon
  {
    /// <summary>
    /// Gets or sets the collection of spatial points that define the polygon.
    /// </summary>
    public IList<FWSpatialPoint> SpatialPointCollection { get; set; }

    /// <summary>
    /// Gets or sets the type of the polygon.
    /// </summary>
    public CNHV2PolygonType Type { get; set; }

    /// <summary>
    /// Creates this object from the provided CNH object.
    /// </summary>
    /// <param name="cnhPolygon">The CNH spatial polygon object.</param>
    /// <returns>a <see cref="FWSpatialPolygon"/> object.</returns>
    public static FWSpatialPolygon Create(ICNHV2SpatialPolygon cnhPolygon)
    {
      // Null input gives null, so null entries can appear in a polygon list.
      if (cnhPolygon == null) return null;
      // The point list may itself be null when the source has no point collection, so consumers
      // must check SpatialPointCollection before iterating.
      return new FWSpatialPolygon()
      {
        SpatialPointCollection = FWSpatialPoint.CreateList(cnhPolygon.SpatialPointCollection),
        Type = cnhPolygon.Type
      };
    }
  
    /// <summary>
    /// Creates a list fo this object from the provided CNH collection.
    /// </summary>
    /// <param name="cnhPolygons">The CNH spatial polygons collection.</param>
    /// <returns>a list of <see cref="FWSpatialPolygon"/> objects or null.</returns>
    public static IList<FWSpatialPolygon> CreateList(ICNHV2SpatialPolygonColl cnhPolygons)
    {
      // Null collection gives null, not an empty list.
      if (cnhPolygons == null) return null;
      List<FWSpatialPolygon> fwPolys = new List<FWSpatialPolygon>();
      foreach (ICNHV2SpatialPolygon cnhPoly in cnhPolygons)
      {
        // Each polygon converts its own points eagerly, so the whole geometry is read from the
        // vendor objects during this loop.
        fwPolys.Add(FWSpatialPolygon.Create(cnhPoly));
      }
      return fwPolys;
    }
  }
}
