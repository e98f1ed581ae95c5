/*
 * The Util assembly's version numbers, taken from RevisionClass.
 */
using System.Reflection;

[assembly: AssemblyVersion( RevisionClass.FullVersion )]
[assembly: AssemblyFileVersion( RevisionClass.FullVersion )]
[assembly: AssemblyInformationalVersion( RevisionClass.FullVersion )]
