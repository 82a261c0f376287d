/*
 * Exposes the minimum and maximum settings of an unsigned 64-bit actuator's construction
 * parameters as properties that read and write native memory at fixed offsets from Native. For
 * serialization, GetObjectData takes the current native values. OnDeserialization writes the
 * restored m_minSetting and m_maxSetting fields into native memory, after the base class has
 * restored its own state.
 */
using System;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
	using Sys = System;

	[Serializable]
	public class OcaUint64ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
	{
		unsafe private global::OcaNative.OcaUint64ActuatorConstructionParameters* m_native;
		private OcaUint64 m_minSetting;
		private OcaUint64 m_maxSetting;

		/// <summary>
		/// Minimum value of the actuator. Cannot be higher than maxSetting.
		/// </summary>
		unsafe public OcaUint64 MinSetting
		{
			// Reads 8 bytes at offset 56. MaxSetting therefore starts at 56 + 8 = 64, so the two
			// values sit back to back. KeepAlive holds this instance alive until the pointer
			// access completes.
			get { var v = (OcaUint64)(*(Sys::UInt64*)((byte*)Native+56)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::UInt64*)((byte*)Native+56) = (Sys::UInt64)value; Sys::GC.KeepAlive(this); }
		}
		/// <summary>
		/// Maximum value of the actuator. Cannot be lower than minSetting.
		/// </summary>
		unsafe public OcaUint64 MaxSetting
		{
			get { var v = (OcaUint64)(*(Sys::UInt64*)((byte*)Native+64)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::UInt64*)((byte*)Native+64) = (Sys::UInt64)value; Sys::GC.KeepAlive(this); }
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
			// The setters push each restored field directly into native memory, in declaration
			// order.
			MinSetting = m_minSetting;
			MaxSetting = m_maxSetting;
		}

		unsafe protected override global::OcaNative.OcaRootConstructionParameters* Native
		{
			get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
		}
	}
}
