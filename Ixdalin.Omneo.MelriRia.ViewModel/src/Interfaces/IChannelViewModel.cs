/*
 * Exposes a channel's label, its own and its device's reference ids, and its current routing
 * ConnectionState.
 */
using Ixdalin.Omneo.MelriRia.ViewModel.Enums;
using System;
namespace Ixdalin.Omneo.MelriRia.ViewModel.Interfaces
{
    public interface IChannelViewModel
    {
        string Label
        {
            get;
        }

        Guid ChannelReferenceId
        {
            get;
        }

        Guid DeviceReferenceId
        {
            get;
        }

        ConnectionState GetRoutingState();
    }
}
