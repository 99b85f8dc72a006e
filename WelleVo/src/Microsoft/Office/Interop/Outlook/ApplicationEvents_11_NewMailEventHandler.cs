/*
 * Declares a parameterless new-mail event callback, matched to its COM counterpart through type
 * equivalence.
 */
namespace Microsoft.Office.Interop.Outlook
{
    
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ApplicationEvents_11_NewMailEventHandler")]
    public delegate void ApplicationEvents_11_NewMailEventHandler();
}
