/*
 * Declares the item-send event callback. It receives the outgoing item as an IDispatch object and
 * a Cancel flag.
 */
namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Cancel is a ref parameter marked both In and Out, so a value a handler assigns to it is
    /// passed back to the side that raised the event.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ApplicationEvents_11_ItemSendEventHandler")]
    public delegate void ApplicationEvents_11_ItemSendEventHandler(
                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Item, 
                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.Out()]
                ref bool Cancel);
}
