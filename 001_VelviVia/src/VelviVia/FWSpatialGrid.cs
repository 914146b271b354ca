using System.Linq;
using CNHVoyager2;

namespace VelviVia
{
  /// <summary>
  /// Represents the definition of a spatial grid.
  /// </summary>
  public class FWSpatialGrid
  {
    /// <summary>
    /// Gets or sets the height of the cell.
    /// </summary>
    public double CellHeight { get; set; }

    /// <summary>
    /// Gets or sets the width of the cell.
    /// </summary>
    public double CellWidth { get; set; }

    /// <summary>
    /// Gets or sets the latitude.
    /// </summary>
    public double Latitude { get; set; }

    /// <summary>
    /// Gets or sets the longitude.
    /// </summary>
    public double Longitude { get; set; }

    /// <summary>
    /// Gets or sets the number of columns.
    /// </summary>
    public int NumColumns { get; set; }

    /// <summary>
    /// Gets or sets the number of rows.
    /// </summary>
    public int NumRows { get; set; }

    /// <summary>
    /// Creates this object from the provided CNH object.
    /// </summary>
    /// <param name="cnhGrid">The CNH spatial grid object.</param>
    /// <returns>a <see cref="FWSpatialGrid"/> object.</returns>
    public static FWSpatialGrid Create(ICNHV2SpatialGrid cnhGrid)
    {
      // Null input gives null, so a prescription without a grid carries a null SpatialGrid.
      if (cnhGrid == null) return null;
      // All six values are copied as plain numbers; no check is made that counts are positive or
      // cell sizes non-zero, and the result does not follow later changes to the source grid.
      return new FWSpatialGrid()
      {
        CellHeight = cnhGrid.CellHeight,
        CellWidth = cnhGrid.CellWidth,
        Latitude = cnhGrid.Latitude,
        Longitude = cnhGrid.Longitude,
        NumColumns = cnhGrid.NumColumns,
        NumRows = cnhGrid.NumRows
      };
    }
  }
}
