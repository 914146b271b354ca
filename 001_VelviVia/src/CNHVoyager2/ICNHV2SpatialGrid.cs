/*
 * Editable grid description made of a latitude and longitude, cell width and height, and row and
 * column counts. It also holds per-cell validity flags, addressed by a single flat index.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("2DFFD21F-8874-41B3-AA4A-C630A51EC592")]
public interface ICNHV2SpatialGrid
{
    double Latitude
    {
        [DispId(1)]
        get;
        [DispId(1)]
        [param: In]
        set;
    }

    double Longitude
    {
        [DispId(2)]
        get;
        [DispId(2)]
        [param: In]
        set;
    }

    double CellWidth
    {
        [DispId(3)]
        get;
        [DispId(3)]
        [param: In]
        set;
    }

    double CellHeight
    {
        [DispId(4)]
        get;
        [DispId(4)]
        [param: In]
        set;
    }

    int NumRows
    {
        [DispId(5)]
        get;
        [DispId(5)]
        [param: In]
        set;
    }

    int NumColumns
    {
        [DispId(6)]
        get;
        [DispId(6)]
        [param: In]
        set;
    }

    /// <summary>
    /// Turns a row and column into the single index that SetCellValid expects; the mapping is not
    /// fixed on this side, so take indices from here.
    /// </summary>
    [DispId(7)]
    int IndexForCell([In] int row, [In] int col);

    [DispId(10)]
    void SetCellValid([In] int Index, [In] bool valid);
}
