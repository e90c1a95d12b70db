/*
 * Declares the COM dispatch interface through which Program drives the cash register driver.
 * Callers write input properties first and then call an int-returning method that acts on them.
 * Program treats a nonzero return as failure and then reads ResultCode and ResultDescription. Each
 * member is bound to a DispId, so the DispId numbers, not the names or the declaration order,
 * select the operation on the driver object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FprnM1C
{
    /// <summary>
    /// ComImport with TypeIdentifier makes the runtime match this interface to other declarations
    /// by this GUID. The GUID and the IFprnMYZ base must stay as they are for calls to reach the
    /// driver.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("E4795280-3564-11D4-8E97-0080C87C930A")]
    public interface IFprnM45 : IFprnMYZ
    {
        /// <summary>
        /// InternalCall with the Runtime code type means there is no managed body, and each call is
        /// dispatched through COM by its DispId. Program calls BeginItem once per item, before
        /// writing that item's fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x138)]
        int BeginItem();
        /// <summary>
        /// Program calls this when CheckState is nonzero and again after a failed item, where it
        /// ignores the return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x59)]
        int CancelCheck();
        /// <summary>
        /// Program reads any nonzero value as an open check that must be cancelled before a new one
        /// is opened.
        /// </summary>
        [DispId(0x3b)]
        int CheckState { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x3b)] get; }
        /// <summary>
        /// Program copies ValuesCheck.CheckType here unchanged, just before OpenCheck.
        /// </summary>
        [DispId(0xc9)]
        int CheckType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0xc9)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0xc9)] [param: In] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x51)]
        int CloseCheck();
        /// <summary>
        /// A setter returns nothing, so Program reads ResultCode right after setting this to true
        /// to learn whether enabling worked.
        /// </summary>
        [DispId(0x3e)]
        bool DeviceEnabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x3e)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x3e)] [param: In] set; }
        /// <summary>
        /// Program writes 1 here before each OpenCheck.
        /// </summary>
        [DispId(0xa14)]
        int CheckMode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0xa14)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0xa14)] [param: In] set; }
        /// <summary>
        /// When this is false, Program reports an error and prints nothing.
        /// </summary>
        [DispId(0x36)]
        bool Fiscal { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x36)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x139)]
        int EndItem();
        /// <summary>
        /// Program calls this right after enabling the device and stops on a nonzero result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x4c)]
        int GetStatus();
        /// <summary>
        /// Copied per item from Goods.ItemType.
        /// </summary>
        [DispId(0x13d)]
        int ItemType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x13d)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x13d)] [param: In] set; }
        /// <summary>
        /// Written together with Password before SetMode. Program uses 3 on the report path and 1
        /// on the check path.
        /// </summary>
        [DispId(0x23)]
        int Mode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x23)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x23)] [param: In] set; }
        [DispId(0x2d)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2d)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2d)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Uses the CheckType and CheckMode values written just before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0xca)]
        int OpenCheck();
        /// <summary>
        /// Marshalled as a BSTR. Program pairs "30" with Mode 3 and "1" with Mode 1.
        /// </summary>
        [DispId(0x2b)]
        string Password { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2b)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2b)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x2e)]
        double Price { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2e)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2e)] [param: In] set; }
        [DispId(0x2f)]
        double Quantity { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2f)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2f)] [param: In] set; }
        /// <summary>
        /// Program calls this after a successful SetMode and after writing ReportType 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x5c)]
        int Report();
        [DispId(0x3f)]
        int ReportType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x3f)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x3f)] [param: In] set; }
        /// <summary>
        /// Program calls this after CloseCheck and after cancelling a partly filled check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0xa8)]
        int ResetMode();
        /// <summary>
        /// DispId 1 is read after every failed call. Program's checks treat zero as success.
        /// </summary>
        [DispId(1)]
        int ResultCode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)] get; }
        /// <summary>
        /// Shown next to ResultCode in the error message.
        /// </summary>
        [DispId(2)]
        string ResultDescription { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Applies the Mode and Password written before it, so those two must be set first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x47)]
        int SetMode();
        /// <summary>
        /// Program writes Price times Quantity as read back from the driver, for example Price 12.5
        /// and Quantity 2 give 25.
        /// </summary>
        [DispId(0x2c)]
        double Summ { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2c)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2c)] [param: In] set; }
        /// <summary>
        /// Registr writes 4 for every item, whatever the input file holds.
        /// </summary>
        [DispId(0x12b)]
        int TaxTypeNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x12b)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x12b)] [param: In] set; }
        /// <summary>
        /// Set per item from Goods.PaymentType.
        /// </summary>
        [DispId(0x32)]
        int TypeClose { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x32)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x32)] [param: In] set; }
    }
}
