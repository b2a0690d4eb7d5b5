/*
 * COM interface for an account query, exposing the string list that sets which elements the
 * response includes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.QBFC13
{
    [TypeIdentifier()]
    [ComImport()]
    [Guid("DF330112-953C-4813-BAEC-F65DDBBFEB5B")]
    public interface IAccountQuery : IQBBase
    {

        [DispId(6)]
        IBSTRList IncludeRetElementList
        {
            // Implemented by the COM object; the DispId matches the dispatch id in the QBFC type
            // library.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

    }
}
