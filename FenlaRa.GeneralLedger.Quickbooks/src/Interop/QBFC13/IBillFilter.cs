/*
 * COM interface for a bill filter, exposing the date range filter that limits which bills a query
 * returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.QBFC13
{
    [TypeIdentifier()]
    [ComImport()]
    [Guid("DF330254-953C-4813-BAEC-F65DDBBFEB5B")]
    public interface IBillFilter : IQBBase
    {

        [DispId(5)]
        IORDateRangeFilter ORDateRangeFilter
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

    }
}
