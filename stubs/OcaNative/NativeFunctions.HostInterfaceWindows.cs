// Stand-in for the native OCA/OCP stack: the native functions that Ixdalin.Omneo.HostInterface.Windows
// calls, declared with the types of its call sites. A function no program reaches answers as a device
// that does not implement it (OcaStatus.NotImplemented, null, default).
using System;

namespace OcaNative
{
}
