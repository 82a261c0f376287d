using System;

namespace Ixdalin.Omneo.MelriRia.Domain.Interfaces
{
    /// <summary>
    /// The Device model interface.
    /// </summary>
    internal interface IDeviceModel
    {
        /// <summary>
        /// Gets the unique reference id for the device model.
        /// </summary>
        /// <value>The reference id.</value>
        Guid ReferenceId { get; }
    }
}
