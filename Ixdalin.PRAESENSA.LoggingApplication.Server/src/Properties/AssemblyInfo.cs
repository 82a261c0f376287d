using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("PRAESENSA Logging Server")]
[assembly: AssemblyProduct("PRAESENSA Logging Server")]
[assembly: AssemblyCompany("Ixdalin")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Logging.Tests")]
