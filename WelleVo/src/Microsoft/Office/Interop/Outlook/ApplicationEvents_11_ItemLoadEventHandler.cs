/*
 * Declares the item-load event callback. The loaded item arrives as an IDispatch COM object, so
 * handlers receive it typed as plain object.
 */
namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Type equivalence on this scope GUID and name lets handlers match the event source's own
    /// delegate type.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ApplicationEvents_11_ItemLoadEventHandler")]
    public delegate void ApplicationEvents_11_ItemLoadEventHandler(
                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Item);
}
