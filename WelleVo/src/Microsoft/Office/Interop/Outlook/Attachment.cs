/*
 * Exposes a COM attachment object to managed code. Through it a caller can read and rename the
 * display name, read the file name and size, save the attachment to disk and reach its property
 * accessor. Each member is runtime-implemented, so every call goes straight through the COM
 * interface under the dispatch ID shown. Strings cross the boundary as BSTRs.
 */
namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// ComImport with this GUID binds the interface to an existing COM interface. TypeIdentifier
    /// lets the runtime treat it as equivalent to other declarations of the same interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00063007-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Attachment
    {
        
        /// <summary>
        /// DisplayName is read-write, and the getter and setter carry the property's dispatch ID so
        /// both address one COM property. The setter passes the new name in as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12289)]
        string DisplayName
        {
            [System.Runtime.InteropServices.DispIdAttribute(12289)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(12289)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            set;
        }
        
        /// <summary>
        /// FileName has only a getter, so it can be read but not changed through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14084)]
        string FileName
        {
            [System.Runtime.InteropServices.DispIdAttribute(14084)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// SaveAsFile sends Path as a BSTR and returns nothing. A failing HRESULT from the COM side
        /// surfaces as a managed exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SaveAsFile(
                    [System.Runtime.InteropServices.InAttribute()]
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path);
        
        /// <summary>
        /// The property accessor comes back as a COM interface pointer, wrapped in the managed
        /// PropertyAccessor type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(64253)]
        PropertyAccessor PropertyAccessor
        {
            [System.Runtime.InteropServices.DispIdAttribute(64253)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Size is read-only and arrives as a 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(64489)]
        int Size
        {
            [System.Runtime.InteropServices.DispIdAttribute(64489)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }
    }
}
