/*
 * Holds process-wide static references to the add-in and the Office tools factory, each assignable
 * once. It lazily builds the ribbon and form-region collections from those references on first
 * read. Factory must be set before Ribbons is read, and ThisAddIn before FormRegions.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;

namespace WelleVo
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
    internal sealed partial class Globals
    {
        /// <summary>
        /// Cached ribbon collection, built on the first read of Ribbons and reused afterwards.
        /// </summary>
        private static ThisRibbonCollection _ThisRibbonCollection;

        /// <summary>
        /// Cached form-region collection, built on the first read of FormRegions and reused
        /// afterwards.
        /// </summary>
        private static ThisFormRegionCollection _ThisFormRegionCollection;
        
        /// <summary>
        /// The private constructor prevents instances, so every member is reached statically.
        /// </summary>
        private Globals()
        {
        }
        
        internal static ThisAddIn ThisAddIn
        {
            get
            {
                return Globals._ThisAddIn;
            }
            set
            {
                // Set-once rule: the first non-null assignment is kept and any later one throws.
                // Assigning null leaves the slot empty, so a later assignment still succeeds.
                if ((Globals._ThisAddIn == null))
                {
                    Globals._ThisAddIn = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        internal static global::Microsoft.Office.Tools.Outlook.Factory Factory
        {
            get
            {
                return Globals._factory;
            }
            set
            {
                // Same set-once rule as ThisAddIn.
                if ((Globals._factory == null))
                {
                    Globals._factory = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                // If Factory is still null here, the call to GetRibbonFactory throws
                // NullReferenceException.
                if ((Globals._ThisRibbonCollection == null))
                {
                    Globals._ThisRibbonCollection = new ThisRibbonCollection(Globals.Factory.GetRibbonFactory());
                }
                return Globals._ThisRibbonCollection;
            }
        }
        
        internal static ThisFormRegionCollection FormRegions
        {
            get
            {
                // If ThisAddIn is still null here, the call to GetFormRegions throws
                // NullReferenceException.
                if ((Globals._ThisFormRegionCollection == null))
                {
                    Globals._ThisFormRegionCollection = new ThisFormRegionCollection(Globals.ThisAddIn.GetFormRegions());
                }
                return Globals._ThisFormRegionCollection;
            }
        }
    }
}
