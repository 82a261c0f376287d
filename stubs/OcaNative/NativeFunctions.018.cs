// Stand-in for the native OCA/OCP stack: the native functions that part 018
// calls, declared with the types of its call sites. A function no job reaches answers as a device
// that does not implement it (OcaStatus.NotImplemented, null, default).
using System;

namespace OcaNative
{
}
