using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DRAFTINGITF
{
    // CATIA's own IID for DrawingDocument is not known here; this one is made up.
    [ComImport]
    [Guid("8A6E4E6E-3C1F-4B0C-9D5A-6C2B7E1F0D24")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface DrawingDocument : INFITF.Document
    {
    }
}
