/*
 * Managed declaration of the standard COM licensing class factory, used to create COM objects that
 * need a license key. The interface is IUnknown-based, so calls bind by vtable slot and the
 * methods must keep this order.
 */
using System;
using System.Runtime.InteropServices;

namespace VelviVia;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("B196B28F-BAB4-101A-B69C-00AA00341D07")]
internal interface IClassFactory2
{
    [return: MarshalAs(UnmanagedType.Interface)]
    object CreateInstance(
        [In] [MarshalAs(UnmanagedType.Interface)]
        object? pUnkOuter,
        [In] [MarshalAs(UnmanagedType.LPStruct)]
        Guid iid
    );

    void LockServer(bool fLock);

    /// <summary>
    /// Fills the LICINFO structure that the caller allocates at pLicInfo. The caller reads it by
    /// marshaling.
    /// </summary>
    void GetLicInfo(IntPtr pLicInfo);

    [return: MarshalAs(UnmanagedType.BStr)]
    string RequestLicKey([In] [MarshalAs(UnmanagedType.U4)] int reserved);

    /// <summary>
    /// Creates an instance using the key in bstrKey, which RequestLicKey can supply; LPStruct
    /// passes the Guid by pointer, as the native interface id parameter expects.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    object CreateInstanceLic(
        [In] [MarshalAs(UnmanagedType.Interface)]
        object? pUnkOuter,
        [In] [MarshalAs(UnmanagedType.Interface)]
        object? pUnkReserved,
        [In] [MarshalAs(UnmanagedType.LPStruct)]
        Guid iid,
        [In] [MarshalAs(UnmanagedType.BStr)] string bstrKey);
}
