/*
 * Hosts a JScript .NET engine that evaluates script strings against one global scope. The
 * constructor creates the engine, adds each given assembly as a reference, and imports the common
 * namespaces plus any extra ones. Each Eval call then publishes the caller's variables as global
 * fields before evaluating. Those fields live on the instance's scope, so they remain visible to
 * later calls. The static Eval builds a short-lived engine for a single call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Vsa;
using Microsoft.JScript;

namespace ValreVex.Core.Scripting {
    public sealed class ScriptEngine : IDisposable {
        private GlobalScope m_jscriptGlobalScope;
        /// <summary>
        /// These are imported ahead of any caller namespaces, so every engine sees these four.
        /// </summary>
        private static string[] s_commonNamespaces = new string[] { "System", "System.Collections", "System.Xml", "System.Diagnostics" };

        public ScriptEngine() : this(new string[] { }, new string[] { }) { }
        public ScriptEngine(IEnumerable<string> assemblies) : this(assemblies, new string[] { }) { }
        public ScriptEngine(IEnumerable<string> assemblies, IEnumerable<string> namespaces) {
            if (assemblies == null) {
                throw new ArgumentNullException("assemblies");
            }
            if (namespaces == null) {
                throw new ArgumentNullException("namespaces");
            }

            // Create our script engine
			this.m_jscriptGlobalScope = Microsoft.JScript.Vsa.VsaEngine.CreateEngineAndGetGlobalScope(false, new string[] { });

            // Add assemblies to our script engine
            foreach (string assembly in assemblies) {
                try {
                    // An assembly named "JScriptAssembly" is not added. A reference that raises
                    // VsaException is skipped, and the remaining ones still load.
                    if (assembly != "JScriptAssembly") {
                        this.m_jscriptGlobalScope.engine.Items.CreateItem(assembly, VsaItemType.Reference, VsaItemFlag.None);
                    }
                } catch (VsaException ex) {
                }
            }

            // Add namespaces to our script engine
            var allNamespaces = new List<string>();
            allNamespaces.AddRange(s_commonNamespaces);
            allNamespaces.AddRange(namespaces);
            foreach (string ns in allNamespaces) {
                try {
                    // Null or empty namespace entries are skipped. An import that throws does not
                    // stop later ones.
                    if (!String.IsNullOrEmpty(ns)) {
                        Microsoft.JScript.Import.JScriptImport(ns, this.m_jscriptGlobalScope.engine);
                    }
                } catch (Exception ex) {
                }
            }
        }

        public object Eval(string code) {
            return this.Eval(code, null);
        }

        public object Eval(string code, IDictionary<string, object> globalVars) {
            object result = null;
            try {
                // Create our global vars
                if (globalVars != null) {
                    foreach (string key in globalVars.Keys) {
                        // Each key becomes a global field holding its value, so script code can
                        // refer to it by name.
                        this.m_jscriptGlobalScope.AddField(key).SetValue(this.m_jscriptGlobalScope, globalVars[key]);
                    }
                }

                // Evaluate our code
                result = Microsoft.JScript.Eval.JScriptEvaluate(code, "unsafe", this.m_jscriptGlobalScope.engine);
            } catch (Exception ex) {
                // Any failure, including one from setting globals, is wrapped so callers catch a
                // single exception type.
                throw new ScriptEvalException("Script evaluation error. See inner exception for more details.", ex);
            }
            return result;
        }

        public void Dispose() {
            // Closes the engine created in the constructor.
            this.m_jscriptGlobalScope.engine.Close();
        }

        // Static functions
        public static object Eval(string code, IEnumerable<string> assemblies, IDictionary<string, object> globalVars) {
            // No extra namespaces are passed, so only the four common ones are imported. The using
            // block closes the engine even when evaluation throws.
            using (var scriptEngine = new ScriptEngine(assemblies)) {
                return scriptEngine.Eval(code, globalVars);
            }
        }
    }
}
