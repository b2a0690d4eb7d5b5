/*
 * COM interface for a list of strings; Add marshals each value as a BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.QBFC13
{
    [TypeIdentifier()]
    [ComImport()]
    [Guid("727A1BF8-1571-4D56-AA0C-CC42BCE87632")]
    public interface IBSTRList : IQBBase
    {

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([MarshalAs(UnmanagedType.BStr)] string addValue);

    }

}
