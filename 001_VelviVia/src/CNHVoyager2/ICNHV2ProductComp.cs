using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

/// <summary>
/// One component of a product: an identifier plus an amount.
/// </summary>
[ComImport]
[Guid("810ED59D-2285-4134-9786-61351F5E1724")]
public interface ICNHV2ProductComp
{
    string SUID
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    double Amount
    {
        [DispId(2)]
        get;
    }
}
