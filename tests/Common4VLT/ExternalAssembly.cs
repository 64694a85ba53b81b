/*
 * Compiles one C# source file from the stubs/External folder into an assembly at the given path.
 * It references framework libraries plus the VaultStub and Common4VLT DLLs taken from the test
 * output folder. If compilation fails, it throws one exception holding every compiler message, one
 * per line.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Microsoft.CSharp;

namespace Tests.Common4VLT
{
    /// <summary>Compiles a stand-in of an external assembly (stubs/External) to the path where the library loads it.</summary>
    static class ExternalAssembly
    {
        public static void Install(string sourceName, string targetPath)
        {
            string bin = Path.GetDirectoryName(typeof(ExternalAssembly).Assembly.Location);
            // The source is found by climbing four directory levels up from the folder that holds
            // the test assembly.
            string source = Path.Combine(bin, "..", "..", "..", "..", "stubs", "External", sourceName);
            var options = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Windows.Forms.dll",
                Path.Combine(bin, "VaultStub.dll"), Path.Combine(bin, "Ixsato.EVVETIA.Common4VLT.dll") }, targetPath);
            // The target folder is created first, so a fresh temp path can be used as the output
            // location.
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            var result = new CSharpCodeProvider().CompileAssemblyFromFile(options, source);
            if (result.Errors.HasErrors)
                throw new Exception(string.Join("\n", result.Errors.Cast<CompilerError>().Select(e => e.ToString())));
        }
    }
}
