/*
 * Writes the switch's position names and position-enable flags into its native structure at byte
 * offsets 60 and 76. Names are converted through each item's Value and flags through the bool
 * conversion.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Oca.Occ.DataTypes;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    public partial class OcaSwitchConstructionParameters
    {
        // Each list is written into the native structure at the offset its getter reads.

        private unsafe void SetPositionNames(ReadOnlyCollection<OcaString> value)
        {
            global::OcaNative.ManagedAdditionsNative.NativeStringList_Set((byte*)Native + 60, value.Select(item => item.Value).ToArray());
        }

        private unsafe void SetPositionEnable(ReadOnlyCollection<OcaBoolean> value)
        {
            global::OcaNative.ManagedAdditionsNative.NativeBoolList_Set((byte*)Native + 76, value.Select(item => (bool)item).ToArray());
        }
    }
}
