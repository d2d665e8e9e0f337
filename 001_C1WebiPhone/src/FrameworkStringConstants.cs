/*
 * Each call builds a new one-entry list that points at the framework script embedded in this
 * assembly. Every alias below returns the result of GetControlBaseScriptStringList, so a caller
 * gets its own list and can add references to it without changing what other controls receive.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace C1.Web.iPhone
{
    /// <summary>
    /// The script references of the client framework that every control's client script builds
    /// on. The controls ask for it under several names; all give the same list.
    /// </summary>
    public static class FrameworkStringConstants
    {
        public const string AssemblyName = "C1.Web.iPhone.3";
        public const string FrameworkScript = "C1.Web.iPhone.Resources.C1Framework.js";

        public static List<ScriptReference> GetControlBaseScriptStringList()
        {
            List<ScriptReference> list = new List<ScriptReference>();
            // The resource name and the assembly name have to match the embedded script and the
            // assembly's simple name, or the reference can't be resolved.
            ScriptReference reference = new ScriptReference(FrameworkScript, AssemblyName);
            // Asks the script manager to add the loaded notification to the script.
            reference.NotifyScriptLoaded = true;
            list.Add(reference);
            return list;
        }

        /// <summary>
        /// These aliases share the one builder, so any change to the list goes in
        /// GetControlBaseScriptStringList alone.
        /// </summary>
        public static List<ScriptReference> GetControlScriptReferences() { return GetControlBaseScriptStringList(); }
        public static List<ScriptReference> GetFrameworkScriptReferences() { return GetControlBaseScriptStringList(); }
        public static List<ScriptReference> GetFrameworkScriptReferencesForSlider() { return GetControlBaseScriptStringList(); }
        public static List<ScriptReference> GetFrameworkStringsScripts() { return GetControlBaseScriptStringList(); }
        public static List<ScriptReference> GetIPhoneAll() { return GetControlBaseScriptStringList(); }
        public static List<ScriptReference> GetJQueryScripts() { return GetControlBaseScriptStringList(); }
        public static List<ScriptReference> GetRequiredScriptReferences() { return GetControlBaseScriptStringList(); }
        public static List<ScriptReference> GetScriptReferences() { return GetControlBaseScriptStringList(); }
        public static List<ScriptReference> GetStaticScriptReferences() { return GetControlBaseScriptStringList(); }
        public static List<ScriptReference> ScriptReferences() { return GetControlBaseScriptStringList(); }
    }
}
