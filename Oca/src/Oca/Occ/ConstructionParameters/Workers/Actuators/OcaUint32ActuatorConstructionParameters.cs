/*
 * Exposes the minimum and maximum settings of an unsigned 32-bit actuator's construction
 * parameters as properties that read and write native memory directly through the Native pointer.
 * The class also carries these values through .NET serialization. GetObjectData reads the live
 * native values, and OnDeserialization copies the restored m_minSetting and m_maxSetting fields
 * back into native memory.
 */
using System;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
	using Sys = System;

	[Serializable]
	public class OcaUint32ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
	{
		unsafe private global::OcaNative.OcaUint32ActuatorConstructionParameters* m_native;
		private OcaUint32 m_minSetting;
		private OcaUint32 m_maxSetting;

		/// <summary>
		/// Minimum value of the actuator. Cannot be higher than maxSetting.
		/// </summary>
		unsafe public OcaUint32 MinSetting
		{
			// Reads 4 bytes at offset 56 from the start of the native struct. MaxSetting follows
			// at 56 + 4 = 60. GC.KeepAlive keeps this instance reachable until the raw access has
			// finished.
			get { var v = (OcaUint32)(*(Sys::UInt32*)((byte*)Native+56)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::UInt32*)((byte*)Native+56) = (Sys::UInt32)value; Sys::GC.KeepAlive(this); }
		}
		/// <summary>
		/// Maximum value of the actuator. Cannot be lower than minSetting.
		/// </summary>
		unsafe public OcaUint32 MaxSetting
		{
			get { var v = (OcaUint32)(*(Sys::UInt32*)((byte*)Native+60)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::UInt32*)((byte*)Native+60) = (Sys::UInt32)value; Sys::GC.KeepAlive(this); }
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("MinSetting", (object)MinSetting);
			info.AddValue("MaxSetting", (object)MaxSetting);
		}

		public override void OnDeserialization(object sender)
		{
			base.OnDeserialization(sender);
			// Runs after the base has restored its own state. Each assignment writes straight into
			// native memory through the setters above.
			MinSetting = m_minSetting;
			MaxSetting = m_maxSetting;
		}

		unsafe protected override global::OcaNative.OcaRootConstructionParameters* Native
		{
			get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
		}
	}
}
