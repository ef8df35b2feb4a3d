/*
 * Resolves types and assembly references only against assemblies already loaded in the current
 * AppDomain; nothing here loads a file. The static constructor runs once, before the class is
 * first used, and registers an AssemblyResolve handler for the whole AppDomain. After that, any
 * failed bind there falls back to a loaded assembly of the same simple name. The GetType overloads
 * all funnel into the three-argument form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Reflection;

namespace ValreVex.Core.UI.Design
{
    public class TypeResolutionService : ITypeResolutionService
    {
        static TypeResolutionService()
        {
            // Hook up an AssemblyResolve event handler:
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Trace.WriteLine(string.Format("Looking for assembly '{0}'", args.Name));

            Assembly assembly = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Matches on simple name only, ignoring version, culture and key, so a request for
                // version 2.0 of an assembly resolves to a loaded 1.0 of the same name; the first
                // match in GetAssemblies order wins.
                if (a.GetName().Name == new AssemblyName(args.Name).Name)
                {
                    Trace.WriteLine(string.Format("Assembly '{0}' resolved to {1}", args.Name, a.FullName));
                    assembly = a;
                    break;
                }
            }
            if (assembly == null)
            {
                Trace.WriteLine(string.Format("Assembly '{0}' not found", args.Name));
            }
            // Returning null tells the runtime this handler could not resolve the name, so the
            // original load failure stands.
            return assembly;
        }

        /// <summary>
        /// Simple names of every loaded assembly; a name loaded twice appears twice, as nothing
        /// removes duplicates.
        /// </summary>
        public static IEnumerable<String> GetLoadedAssemblies()
        {
            List<String> assemblies = new List<string>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                assemblies.Add(a.GetName().Name);
            }

            return assemblies;
        }

        public void ReferenceAssembly(AssemblyName name)
        {
            throw new NotImplementedException();
        }

        public Assembly GetAssembly(AssemblyName name, bool throwOnError)
        {
            throw new NotImplementedException();
        }

        public Assembly GetAssembly(AssemblyName name)
        {
            return GetAssembly(name, false);
        }

        public Type GetType(string name, bool throwOnError, bool ignoreCase)
        {
            // Type.GetType is tried first, then each loaded assembly in turn, and the first hit
            // wins; with throwOnError false a miss yields null.
            Type t = Type.GetType(name, false, ignoreCase);
            if (t == null)
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    t = a.GetType(name, false, ignoreCase);
                    if (t != null)
                    {
                        break;
                    }
                }
            }
            if (t == null && throwOnError)
            {
                throw new TypeLoadException(string.Format("Could not load type '{0}'.", name));
            }
            return t;
        }

        public Type GetType(string name, bool throwOnError)
        {
            return GetType(name, throwOnError, false);
        }

        public Type GetType(string name)
        {
            return GetType(name, false, false);
        }

        public string GetPathOfAssembly(AssemblyName name)
        {
            throw new NotImplementedException();
        }
    }
}
