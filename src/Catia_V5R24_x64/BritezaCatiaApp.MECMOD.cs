/*
 * Declares the part document interface: a Document that also exposes the part's root Product.
 * BritezaCatiaApp reads that Product for its attributes and user properties.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MECMOD
{
    [ComImport]
    [Guid("818C8B33-806B-0000-0280-030D3B000000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    public interface PartDocument : INFITF.Document
    {
        [DispId(1611005953)]
        ProductStructureTypeLib.Product Product
        {
            [DispId(1611005953)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
