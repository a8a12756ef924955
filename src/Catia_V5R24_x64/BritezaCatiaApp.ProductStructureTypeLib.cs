/*
 * Declares two CATIA automation interfaces for COM interop. ProductDocument is a Document that
 * gives its root Product. Product inherits AnyObject and reads a product's part number, revision,
 * definition, nomenclature, reference and instance descriptions and user reference parameters.
 * Each call is late-bound through IDispatch using the DispId on the getter, so member order does
 * not have to match the type library. Only getters are declared, so none of these values can be
 * set through these interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProductStructureTypeLib
{
    /// <summary>
    /// ComImport with this Guid binds the interface to COM objects that implement the same IID.
    /// Managed classes may implement it as well, and calls to them stay ordinary managed calls.
    /// </summary>
    [ComImport]
    [Guid("C9090BFC-5B42-11D1-A124-080009DCA4AE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface ProductDocument : INFITF.Document
    {
        [DispId(1611005952)]
        Product Product
        {
            [DispId(1611005952)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("180C7AA4-5B43-11D1-A124-080009DCA4AE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface Product : INFITF.AnyObject
    {
        [DispId(1610940449)]
        KnowledgewareTypeLib.Parameters UserRefProperties
        {
            [DispId(1610940449)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610940429)]
        string Revision
        {
            [DispId(1610940429)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610940427)]
        string PartNumber
        {
            [DispId(1610940427)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610940431)]
        string Definition
        {
            [DispId(1610940431)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610940439)]
        string DescriptionInst
        {
            [DispId(1610940439)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610940437)]
        string DescriptionRef
        {
            [DispId(1610940437)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610940433)]
        string Nomenclature
        {
            [DispId(1610940433)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
