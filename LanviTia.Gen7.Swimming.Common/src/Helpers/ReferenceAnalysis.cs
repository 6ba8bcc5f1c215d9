/*
 * Produces an indented text tree of an assembly's references by loading each one for reflection
 * only and recursing into it. The public overload owns the shared StringBuilder and the set of
 * simple names already visited. The private overload appends one line per assembly and goes one '|
 * ' deeper for each level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    /// <summary>
    /// A simple class that will perform an analysis of referenced assemblies for a provided Assembly
    /// </summary>
    public static class ReferenceAnalysis
    {
        public static string PerformReferenceAnalysis(Assembly assembly)
        {
            StringBuilder builder = new StringBuilder();
            HashSet<string> loadedAssemblies = new HashSet<string>();

            PerformReferenceAnalysis(assembly, builder, string.Empty, loadedAssemblies);

            return builder.ToString();
        }

        private static void PerformReferenceAnalysis(Assembly assembly, StringBuilder builder, string leadingWhitespace, HashSet<string> loadedAssemblies)
        {
            if (builder.Length > 0)
            {
                builder.AppendLine();
            }

            builder.Append(leadingWhitespace + assembly.FullName);

            // Where runs lazily over the sorted array, so a name added during an earlier recursive
            // call is skipped here; each simple name is listed once, under the first parent that
            // reaches it.
            foreach (AssemblyName referencedName in assembly.GetReferencedAssemblies().OrderBy(a => a.FullName).ToArray().Where(name => !loadedAssemblies.Contains(name.Name)))
            {
                // The name is recorded before loading, so a reference that fails both loads is
                // neither listed nor retried.
                loadedAssemblies.Add(referencedName.Name);

                Assembly referencedAssembly;

                try
                {
                    referencedAssembly = Assembly.ReflectionOnlyLoad(referencedName.FullName);
                }
                catch
                {
                    try
                    {
                        referencedAssembly = Assembly.ReflectionOnlyLoad(referencedName.Name);
                    }
                    catch
                    {
                        referencedAssembly = null;

                        // we will eat any exception
                    }
                }

                if (referencedAssembly != null)
                {
                    PerformReferenceAnalysis(referencedAssembly, builder, leadingWhitespace + "| ", loadedAssemblies);
                }
            }
        }
    }
}
