namespace Oca.Occ.ControlClasses.Agents
{
    /// <summary>
    /// The Dante network agent: known here by its class identification (a network, 1.2.2, of the Dante kind).
    /// </summary>
    public static class OcaNetworkDante
    {
        public static Oca.Occ.DataTypes.Framework.OcaClassID ClassID => new Oca.Occ.DataTypes.Framework.OcaClassID(1, 2, 2, 2);
    }
}
