/*
 * Loads assemblies embedded as manifest resources when the runtime cannot find them. Attach
 * registers ResolveAssembly on the current AppDomain. ResolveAssembly first reuses an already
 * loaded assembly with the same simple name. Otherwise it reads the "costura.<name>.dll" resource,
 * plus the matching ".pdb" when one exists, and loads both from bytes.
 */
using System;
using System.IO;
using System.Reflection;

namespace Costura
{
    static class AssemblyLoader
    {
        public static Assembly ReadExistingAssembly(string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var commaPos = assembly.FullName.IndexOf(',');
                var assemblyName = assembly.FullName.ToLowerInvariant();

                if (commaPos > 1) assemblyName = assemblyName.Substring(0, commaPos);

                if (assemblyName == name) return assembly;
            }
            return null;
        }

        static Stream GetAssemblyStream(Assembly executingAssembly, string name)
        {
            return executingAssembly.GetManifestResourceStream(name + ".dll");
        }
        static byte[] ReadStream(Stream input)
        {
            var buffer = new byte[input.Length];
            input.Read(buffer, 0, buffer.Length);
            return buffer;
        }
        static Stream GetDebugStream(Assembly executingAssembly, string name)
        {
            return executingAssembly.GetManifestResourceStream(name + ".pdb");
        }

        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            // The name is lowercased here so it matches the lowercased names built in
            // ReadExistingAssembly.
            var name = new AssemblyName(e.Name).Name.ToLowerInvariant();

            var existing = ReadExistingAssembly(name);
            if (existing != null) return existing;

            // For a request for "Foo", this looks up the resource "costura.foo.dll".
            var resourceName = "costura." + name;
            var executingAssembly = Assembly.GetExecutingAssembly();
            byte[] bytes;

            using (var input = GetAssemblyStream(executingAssembly, resourceName))
            {
                if (input == null) return null;

                bytes = ReadStream(input);
            }

            // When the debug-symbol resource exists, the assembly is loaded together with its
            // symbols.
            using (var input = GetDebugStream(executingAssembly, resourceName))
            {
                if (input != null)
                {
                    return Assembly.Load(bytes, ReadStream(input));
                }
            }

            return Assembly.Load(bytes);
        }

        public static void Attach()
        {
            // This must run before any code touches a type from an embedded assembly.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }
    }

}
