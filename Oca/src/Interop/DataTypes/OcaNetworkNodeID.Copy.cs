namespace Oca.Occ.DataTypes.Network
{
    public partial class OcaNetworkNodeID
    {
        /// <summary>
        /// The node ID as text: its bytes read as UTF-8 (a Dante node ID is the device name).
        /// </summary>
        public static explicit operator OcaString(OcaNetworkNodeID value)
        {
            OcaString rvalue = null;
            if (null != (object)value)
            {
                byte[] bytes = System.Array.ConvertAll(value.Value.GetData(), b => (byte)b);
                rvalue = new OcaString(System.Text.Encoding.UTF8.GetString(bytes));
            }

            return rvalue;
        }

        /// <summary>
        /// Copies a native value handed over by value into memory this wrapper owns.
        /// </summary>
        public static unsafe implicit operator OcaNetworkNodeID(global::OcaNative.OcaNetworkNodeID value)
        {
            global::OcaNative.OcaNetworkNodeID* copy = (global::OcaNative.OcaNetworkNodeID*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::OcaNative.OcaNetworkNodeID));
            *copy = value;
            return (OcaNetworkNodeID)copy;
        }
    }
}
