/*
 * Declares COM dispatch interfaces that map a CATIA automation object to its database item and
 * walk that item's child items. StiEngine turns an AnyObject, such as an opened document, into a
 * StiDBItem. A StiDBItem yields its document, its full path and a StiDBChildren collection, whose
 * Count and Item step through the children. Each child is again a StiDBItem, so a tree can be
 * walked recursively. Every member is dispatched through the DispId it carries, so those values
 * must match the server's type library.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CATSmarTeamInteg
{
    [ComImport]
    [Guid("D4F34E67-DCBF-49A6-8D2B-93B3A38F0B27")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface StiEngine : INFITF.AnyObject
    {
        /// <summary>
        /// Returns the database item for an automation object. BritezaCatiaApp calls it on an
        /// opened document to reach that document's path and child items.
        /// </summary>
        [DispId(1610940423)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        StiDBItem GetStiDBItemFromAnyObject([In][MarshalAs(UnmanagedType.Interface)] INFITF.AnyObject iAnyObject);
    }

    [ComImport]
    [Guid("66D3DDBC-3B6E-48FA-8F88-FFA6F68FEDDC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface StiDBChildren : INFITF.AnyObject
    {
        [DispId(1610940416)]
        int Count
        {
            [DispId(1610940416)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// The index is passed by reference as a VARIANT. The callers shown loop from 1 to Count
        /// inclusive, so indexing is one-based.
        /// </summary>
        [DispId(1610940417)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        StiDBItem Item([In][MarshalAs(UnmanagedType.Struct)] ref object iIndex);
    }

    [ComImport]
    [Guid("AF864A8A-249E-4D51-943D-8F05E49D5FB6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface StiDBItem : INFITF.AnyObject
    {
        [DispId(1610940416)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        INFITF.Document GetDocument();

        /// <summary>
        /// Callers pass this through Path.GetFullPath and use the result as the key for merging
        /// repeated children.
        /// </summary>
        [DispId(1610940417)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentFullPath();

        [DispId(1610940418)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        StiDBChildren GetChildren();
    }
}
