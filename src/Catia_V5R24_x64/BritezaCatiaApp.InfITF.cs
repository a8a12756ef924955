/*
 * Declares the COM dispatch interfaces for the CATIA application, its document collection and
 * single documents. The usual flow creates the application from its ProgID, casts it to
 * Application, and turns off Visible and DisplayFileAlerts. Documents.Open then gives a Document,
 * whose Name or FullName is read, which may be exported with ExportData, and which is then closed.
 * Quit ends the application. GetItem returns a named service object that callers cast to a more
 * specific interface. CATBaseDispatch is the common base, and AnyObject and Collection are empty
 * interfaces beneath it that the other type libraries derive from.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace INFITF
{
    [ComImport]
    [Guid("7D2C8116-DC44-0000-0280-030BA6000000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface Application : AnyObject
    {
        /// <summary>
        /// Looks up an object by its identifier string. BritezaCatiaApp passes "CAIEngine" and
        /// casts the result to StiEngine. Any failure there is caught by its constructor, which
        /// disposes and rethrows as ITMException.
        /// </summary>
        [DispId(1610874884)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CATBaseDispatch GetItem([In][MarshalAs(UnmanagedType.BStr)] ref string IDName);

        [DispId(1610940416)]
        Documents Documents
        {
            [DispId(1610940416)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Dispose reads this to close whatever document is active before quitting.
        /// </summary>
        [DispId(1610940417)]
        Document ActiveDocument
        {
            [DispId(1610940417)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Callers set this to false right after creating the instance, so the session runs with no
        /// window.
        /// </summary>
        [DispId(1610940433)]
        bool Visible
        {
            [DispId(1610940433)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(1610940433)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        /// <summary>
        /// Callers set this to false before opening files, so documents open without alert prompts.
        /// </summary>
        [DispId(1610940437)]
        bool DisplayFileAlerts
        {
            [DispId(1610940437)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(1610940437)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(1610940458)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Quit();

    }

    [ComImport]
    [Guid("7FBD9D5A-CFBA-0000-0280-030BA6000000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface Document : INFITF.AnyObject
    {
        /// <summary>
        /// Stored as the "name" property of each node in the extracted graph.
        /// </summary>
        string Name
        {
            [DispId(1610874882)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610940416)]
        string FullName
        {
            [DispId(1610940416)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// CatiaHelper calls this with a target path and the format "pdf" to write a drawing out as
        /// PDF.
        /// </summary>
        [DispId(1610940437)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ExportData([In][MarshalAs(UnmanagedType.BStr)] ref string fileName, [In][MarshalAs(UnmanagedType.BStr)] ref string format);

        /// <summary>
        /// Callers close each document they open once its data has been read, so documents do not
        /// pile up in the session.
        /// </summary>
        [DispId(1610940438)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Close();
    }

    [ComImport]
    [Guid("7FBD9BE6-3CBE-0000-0280-030BA6000000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface Documents : Collection
    {
        /// <summary>
        /// Returns a Document. Callers test it with as-casts against ProductDocument, PartDocument
        /// or DrawingDocument to choose how to read it.
        /// </summary>
        [DispId(1610940418)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Document Open([In][MarshalAs(UnmanagedType.BStr)] ref string iFileName);
    }

    [ComImport]
    [Guid("7CDB17CA-91C1-0000-0280-020BCB000000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface CATBaseDispatch
    {
    }

    [ComImport]
    [Guid("7FAFF68C-2E6A-0000-0280-020AEF000000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface AnyObject : CATBaseDispatch
    {
    }

    [ComImport]
    [Guid("91D1D553-495C-11D1-A26E-0000F87546FD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface Collection : CATBaseDispatch
    {
    }
}
