/*
 * COM interface for a bill query, exposing the query's filter choice and the flag that decides
 * whether line items are returned.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.QBFC13
{

    [TypeIdentifier()]
    [ComImport()]
    [Guid("DF330256-953C-4813-BAEC-F65DDBBFEB5B")]
    public interface IBillQuery : IQBBase
    {

        [DispId(7)]
        IORBillQuery ORBillQuery
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Typed as a QBFC boolean value rather than a plain bool, so it is set through the
        /// returned object.
        /// </summary>
        [DispId(8)]
        IQBBoolType IncludeLineItems
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

    }
}
