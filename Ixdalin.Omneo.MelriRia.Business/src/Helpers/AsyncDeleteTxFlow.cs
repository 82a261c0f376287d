/*
 * Deletes a transmit flow by flow id using the shared delete logic under the DeleteTxFlow command
 * type.
 */
using System;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    public class AsyncDeleteTxFlow : AsyncDeleteFlow
    {
        public AsyncDeleteTxFlow( Guid deviceReferenceId, string ipAddress, ushort port, ushort flowId )
            : base( CommandsEnum.DeleteTxFlow, deviceReferenceId, ipAddress, port, flowId )
        {
        }
    }
}
