/*
 * Exposes the minimum and maximum settings of an unsigned 8-bit actuator's construction parameters
 * as properties backed by single bytes in native memory, reached through Native. GetObjectData
 * serializes the values currently held in native memory. OnDeserialization copies the m_minSetting
 * and m_maxSetting fields back into native memory once the base class has restored its state.
 */
using System;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
	using Sys = System;

	[Serializable]
	public class OcaUint8ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
	{
		unsafe private global::OcaNative.OcaUint8ActuatorConstructionParameters* m_native;
		private OcaUint8 m_minSetting;
		private OcaUint8 m_maxSetting;

		/// <summary>
		/// Minimum value of the actuator. Cannot be higher than maxSetting.
		/// </summary>
		unsafe public OcaUint8 MinSetting
		{
			// Each setting takes one byte: MinSetting is at offset 56 and MaxSetting at 57, so
			// each holds 0 to 255.
			get { var v = (OcaUint8)(*(Sys::Byte*)((byte*)Native+56)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::Byte*)((byte*)Native+56) = (Sys::Byte)value; Sys::GC.KeepAlive(this); }
		}
		/// <summary>
		/// Maximum value of the actuator. Cannot be lower than minSetting.
		/// </summary>
		unsafe public OcaUint8 MaxSetting
		{
			get { var v = (OcaUint8)(*(Sys::Byte*)((byte*)Native+57)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::Byte*)((byte*)Native+57) = (Sys::Byte)value; Sys::GC.KeepAlive(this); }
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
			// The restored fields only take effect once written through these setters into native
			// memory.
			MinSetting = m_minSetting;
			MaxSetting = m_maxSetting;
		}

		unsafe protected override global::OcaNative.OcaRootConstructionParameters* Native
		{
			get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
		}
	}
}
