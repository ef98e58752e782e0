using System;
using System.IO;
using System.Reflection;
using TORBEVEXInterop;
using Xunit;

namespace Tests.Interop
{
    public class InteropAssemblyResolverTests
    {
        [Fact]
        public void LoadsTheNamedAssemblyFromTheInteropFolderAndIgnoresOthers()
        {
            // The resolver's constructor is private (RegisterAssemblyResolver hands it to the AppDomain), so it is made
            // here. The test runner may shadow-copy each assembly to a folder of its own, so the named one is the
            // interop assembly itself.
            var resolver = (InteropAssemblyResolver)Activator.CreateInstance(typeof(InteropAssemblyResolver),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { "TORBEVEX.dll" }, null);
            string folder = Path.GetDirectoryName(typeof(InteropAssemblyResolver).Assembly.Location);

            Assembly resolved = resolver.AssemblyResolveHandler(null, new ResolveEventArgs("TORBEVEX, Version=1.0.0.0, Culture=neutral"));

            Assert.Equal(Path.Combine(folder, "TORBEVEX.dll"), resolved.Location);
            Assert.Null(resolver.AssemblyResolveHandler(null, new ResolveEventArgs("TORBEVEX.UtilityLib")));
        }
    }
}
