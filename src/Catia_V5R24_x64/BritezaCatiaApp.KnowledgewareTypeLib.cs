/*
 * Declares the knowledge parameter interfaces used to read user-defined properties from a product.
 * Parameters is a collection with a Count and a one-based Item lookup by VARIANT index. Each
 * Parameter exposes its Name and its value rendered by ValueAsString.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KnowledgewareTypeLib
{
    [ComImport]
    [Guid("633D122D-51C9-11D1-A271-0000F87546FD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface Parameter : INFITF.AnyObject
    {
        /// <summary>
        /// BritezaCatiaApp reduces this name with _GetPurePropKey before using it as a property
        /// key.
        /// </summary>
        string Name
        {
            [DispId(1610874882)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610940417)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ValueAsString();

    }

    [ComImport]
    [Guid("60CE5A40-5478-11D1-A272-0000F87546FD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface Parameters : INFITF.Collection
    {
        [DispId(1610874884)]
        int Count
        {
            [DispId(1610874884)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// BritezaCatiaApp loops from 1 to Count and boxes the int into an object, so it can be
        /// passed by reference.
        /// </summary>
        [DispId(1610940422)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Parameter Item([In][MarshalAs(UnmanagedType.Struct)] ref object iIndex);
    }
}
