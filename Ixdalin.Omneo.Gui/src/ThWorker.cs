/*
 * Defines a void callback signature that takes an IProgress and an object array.
 */
using System;
using System.Windows.Forms;
namespace Ixdalin.Omneo.Gui 
{
    public delegate void ThWorkerFunction( IProgress p, Object[] o );
}
