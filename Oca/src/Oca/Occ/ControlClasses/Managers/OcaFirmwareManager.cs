namespace Oca.Occ.ControlClasses.Managers
{
    using Oca.Occ.DataTypes.Framework;

	/// <summary>
	/// OcaFirmwareManager class describes the firmware manager of a device
	/// </summary>
	public abstract class OcaFirmwareManager : OcaManager
	{
		/// <summary>
		/// This Firmware Manager's ONo.
		/// </summary>
		public static OcaONo ObjectNumber
		{
			get
			{
				// The value is static and comes from the native library, so it is the same for
				// every instance.
				OcaONo __result__ = (OcaONo) global::OcaNative.Methods.FirmwareManagerObjectNumber;

				// return
				return __result__;
			}
		}

		/// <summary>
		/// Descriptor of this Firmware Manager's ComponentVersions property.
		/// </summary>
		public static unsafe OcaPropertyDescriptor ComponentVersionsPropertyDescriptor
		{
			get
			{
				// Each access calls the native library for the descriptor.
				OcaPropertyDescriptor __result__ = (OcaPropertyDescriptor) global::OcaNative.Methods.FirmwareManagerComponentVersionsPropertyDescriptor();

				// return
				return __result__;
			}
		}
	}
}
