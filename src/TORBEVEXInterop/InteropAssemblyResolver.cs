/*
 * Lets the runtime find one named assembly next to the executing assembly when normal probing
 * fails. RegisterAssemblyResolver builds the full path from a file name and subscribes a handler
 * to the AssemblyResolve event of the current AppDomain. That handler loads the file when the
 * requested simple name matches.
 */
using System;
using System.IO;
using System.Reflection;

namespace TORBEVEXInterop
{
//------------------------------------------------------------------------------
public class InteropAssemblyResolver : IDisposable
{
private string m_targetAssemblyPath;

//------------------------------------------------
private void ReleaseResources()
{
}

//------------------------------------------------
public static void RegisterAssemblyResolver(string targetAssembly)
{
InteropAssemblyResolver resolver = new InteropAssemblyResolver(targetAssembly);
// The delegate keeps the resolver alive, and Dispose does not unsubscribe it. Each call adds one
// more handler.
AppDomain.CurrentDomain.AssemblyResolve += resolver.AssemblyResolveHandler;
}

//------------------------------------------------
public Assembly AssemblyResolveHandler(object sender, ResolveEventArgs args)
{
AssemblyName requestedName = new AssemblyName(args.Name);

// Example: with target Helper.dll, a request named Helper matches whatever its version or culture,
// but a request named helper does not, because == compares case-sensitively. Returning null lets
// other handlers or the normal load failure take over.
if (requestedName.Name == Path.GetFileNameWithoutExtension(m_targetAssemblyPath))
{
return Assembly.LoadFrom(m_targetAssemblyPath);
}

return null;
}

//------------------------------------------------
private InteropAssemblyResolver(string targetAssembly)
{
m_targetAssemblyPath = BuildTargetAssemblyPath(targetAssembly);
}
//------------------------------------------------
private string BuildTargetAssemblyPath(string targetAssembly)
{
string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
return Path.Combine(directory, targetAssembly);
}
//------------------------------------------------

protected virtual void Dispose(bool disposing)
{
if (disposing)
{
ReleaseResources();
}
}

public void Dispose()
{
Dispose(true);
GC.SuppressFinalize(this);
}
}
}
