// Stand-in for the native OCA/OCP stack: the native placeholder structs of the
// Oca and Ixdalin.Omneo assemblies are built here and stay visible to the managed wrapper assemblies that use them.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Oca")]
[assembly: InternalsVisibleTo("Oca.Ocp1")]
[assembly: InternalsVisibleTo("Ixdalin.CAP.OCP")]
[assembly: InternalsVisibleTo("Ixdalin.Omneo")]
[assembly: InternalsVisibleTo("Ixdalin.Omneo.HostInterface.Windows")]
