/*
 * Deletes a receive flow by flow id using the shared delete logic under the DeleteRxFlow command
 * type.
 */
using System;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    public class AsyncDeleteRxFlow : AsyncDeleteFlow
    {
        public AsyncDeleteRxFlow( Guid deviceReferenceId, string ipAddress, ushort port, ushort flowId )
            : base( CommandsEnum.DeleteRxFlow, deviceReferenceId, ipAddress, port, flowId )
        {
        }
    }
}
