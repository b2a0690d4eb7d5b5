/*
 * COM interface for an account returned from QuickBooks, giving its list id and its name as QBFC
 * typed values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.QBFC13
{

    [TypeIdentifier()]
    [ComImport()]
    [Guid("DF330466-953C-4813-BAEC-F65DDBBFEB5B")]
    public interface IAccountRet : IQBBase
    {

        /// <summary>
        /// ListID is the identifier that other requests use when they refer to this account.
        /// </summary>
        [DispId(4)]
        IQBIDType ListID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(8)]
        IQBStringType Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

    }
}
