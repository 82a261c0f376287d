using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("PRAESENSA Logging Viewer")]
[assembly: AssemblyProduct("PRAESENSA Logging Viewer")]
[assembly: AssemblyCompany("Ixdalin")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Logging.Tests")]
