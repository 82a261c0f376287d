using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Xunit;

namespace Oca.Tests
{
    /// <summary>
    /// The status and state spellings the uploaders test against must mean the device's codes.
    /// </summary>
    public class OcaRulesTests
    {
        [Fact]
        public void StatusSpellingsNameTheSameCodes()
        {
            Assert.Equal(OcaStatus.OK, OcaStatus.OCA_STATUS_OK);
            Assert.Equal(OcaStatus.OK, OcaStatus.Ok);
            Assert.Equal(OcaStatus.Locked, OcaStatus.OCA_STATUS_LOCKED);
            Assert.NotEqual(OcaStatus.OK, OcaStatus.OCA_STATUS_NOT_OK);
        }

        [Fact]
        public void UpdatingStateIsSeenUnderEverySpelling()
        {
            OcaDeviceState state = OcaDeviceState.Operational | OcaDeviceState.Updating;

            Assert.True(state.HasFlag(OcaDeviceState.DEVICE_UPDATING));
            Assert.True(state.HasFlag(OcaDeviceState.OcaStateUpdating));
            Assert.False(state.HasFlag(OcaDeviceState.OcaStateFailed));
            Assert.False(state.HasFlag(OcaDeviceState.OcaStateRebooting));
        }
    }
}
