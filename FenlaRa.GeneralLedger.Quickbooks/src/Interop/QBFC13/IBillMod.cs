/*
 * COM interface for a bill modify request. It exposes the transaction id of the bill to change,
 * its edit sequence and the list of item lines to modify.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.QBFC13
{

    [TypeIdentifier()]
    [ComImport()]
    [Guid("DF330463-953C-4813-BAEC-F65DDBBFEB5B")]
    public interface IBillMod : IQBBase
    {

        [DispId(4)]
        IQBIDType TxnID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// EditSequence goes with TxnID to identify the exact version of the bill that is being
        /// modified.
        /// </summary>
        [DispId(5)]
        IQBStringType EditSequence
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(20)]
        IORItemLineModList ORItemLineModList
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(20)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

    }
}
