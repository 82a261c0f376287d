/*
 * Wraps a native media clock rate of four 32-bit floats: nominal rate, pull range, accuracy and
 * maximum jitter. The serialization constructor rebuilds the native structure from the four named
 * entries that GetObjectData writes. Properties read the floats at fixed offsets, equality goes
 * through a native comparison, and the hash combines the four values read back from native memory.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Sampling
{
	[Serializable]
    public sealed partial class OcaMediaClockRate: ISerializable
	{
		private unsafe global::OcaNative.OcaMediaClockRate* m_native;

		unsafe protected OcaMediaClockRate(SerializationInfo info, StreamingContext context)
		{
			m_native = null;

			Oca.Occ.DataTypes.Worker.OcaFrequency nominalRate = (Oca.Occ.DataTypes.Worker.OcaFrequency)info.GetValue("NominalRate", typeof(Oca.Occ.DataTypes.Worker.OcaFrequency));
			Oca.Occ.DataTypes.Worker.OcaFrequency pullRange = (Oca.Occ.DataTypes.Worker.OcaFrequency)info.GetValue("PullRange", typeof(Oca.Occ.DataTypes.Worker.OcaFrequency));
			OcaFloat32 accuracy = (OcaFloat32)info.GetValue("Accuracy", typeof(OcaFloat32));
			OcaFloat32 jitterMax = (OcaFloat32)info.GetValue("JitterMax", typeof(OcaFloat32));
			// Allocates 20 bytes: the four floats at offsets 4, 8, 12 and 16 end exactly at byte
			// 20.
			global::OcaNative.OcaMediaClockRate* memory = (global::OcaNative.OcaMediaClockRate*)global::OcaNative.NativeMethods.@new(20u);
			global::OcaNative.OcaMediaClockRate* rvalue;
			try
			{
				if (null != memory)
				{
					// Constructs the structure in place in the memory just allocated, using the
					// four deserialized values.
					global::OcaNative.OcaMediaClockRate* return1 = global::OcaNative.NativeMethods.ConstructMediaClockRate(memory, (float)nominalRate, (float)pullRange, (float)accuracy, (float)jitterMax);
					rvalue = return1;
				}
				else
				{
					// If allocation returned null, m_native stays null.
					rvalue = null;
				}
			}
			catch
			{
				// If the native constructor throws, the raw allocation is freed before the
				// exception is rethrown, so the 20 bytes are not left allocated.
				if (null != memory)
				{
					global::OcaNative.NativeMethods.delete(memory);
				}
				throw;
			}

			m_native = rvalue;
		}

		public unsafe Oca.Occ.DataTypes.Worker.OcaFrequency NominalRate
		{
			get
			{
				Oca.Occ.DataTypes.Worker.OcaFrequency rvalue;

				global::OcaNative.OcaMediaClockRate* native_ = this.m_native;
				// Nominal rate is the float at offset 4; pull range, accuracy and jitter follow at
				// 8, 12 and 16.
				float local = (*(float*)((ulong)(native_) + 4));
				rvalue = (Oca.Occ.DataTypes.Worker.OcaFrequency)local;

				GC.KeepAlive(this);

				return rvalue;
			}
		}

		public unsafe Oca.Occ.DataTypes.Worker.OcaFrequency PullRange
		{
			get
			{
				Oca.Occ.DataTypes.Worker.OcaFrequency rvalue;

				global::OcaNative.OcaMediaClockRate* native_ = this.m_native;
				float local = (*(float*)((ulong)(native_) + 8));
				rvalue = (Oca.Occ.DataTypes.Worker.OcaFrequency)local;

				GC.KeepAlive(this);

				return rvalue;
			}
		}

		public unsafe OcaFloat32 Accuracy
		{
			get
			{
				OcaFloat32 rvalue;

				global::OcaNative.OcaMediaClockRate* native_ = this.m_native;
				float local = (*(float*)((ulong)(native_) + 12));
				rvalue = local;

				GC.KeepAlive(this);

				return rvalue;
			}
		}

		public unsafe OcaFloat32 JitterMax
		{
			get
			{
				OcaFloat32 rvalue;

				global::OcaNative.OcaMediaClockRate* native_ = this.m_native;
				float local = (*(float*)((ulong)(native_) + 16));
				rvalue = local;

				GC.KeepAlive(this);

				return rvalue;
			}
		}

		public override sealed bool Equals(object obj)
		{
			bool rvalue;

			OcaMediaClockRate other = obj as OcaMediaClockRate;
			if (null != other)
			{
				rvalue = this == other;
			}
			else
			{
				rvalue = false;
			}

			return rvalue;
		}

		public override sealed int GetHashCode()
		{
			int rvalue;

			Oca.Occ.DataTypes.Worker.OcaFrequency nominalRate = this.NominalRate;
			int nominalRateHash;
			Oca.Occ.DataTypes.Worker.OcaFrequency pullRange = this.PullRange;
			int pullRangeHash = pullRange.GetHashCode();
			OcaFloat32 accuracy = this.Accuracy;
			int accuracyHash = accuracy.GetHashCode();
			OcaFloat32 jitterMax = this.JitterMax;
			int jitterMaxHash = jitterMax.GetHashCode();
			int hashWithPullRange;
			int hashWithAccuracy;
			nominalRateHash = nominalRate.GetHashCode();
			// XOR folds the four field hashes in order, so the result depends on all of them but
			// not on their order.
			hashWithPullRange = nominalRateHash ^ pullRangeHash;
			hashWithAccuracy = hashWithPullRange ^ accuracyHash;
			rvalue = hashWithAccuracy ^ jitterMaxHash;

			return rvalue;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Oca.Occ.DataTypes.Worker.OcaFrequency nominalRate = this.NominalRate;
			// Key names must match those the serialization constructor reads: "NominalRate",
			// "PullRange", "Accuracy" and "JitterMax".
			info.AddValue("NominalRate", (object)nominalRate);
			Oca.Occ.DataTypes.Worker.OcaFrequency pullRange = this.PullRange;
			info.AddValue("PullRange", (object)pullRange);
			OcaFloat32 accuracy = this.Accuracy;
			info.AddValue("Accuracy", (object)accuracy);
			OcaFloat32 jitterMax = this.JitterMax;
			info.AddValue("JitterMax", (object)jitterMax);
		}

		public unsafe global::OcaNative.OcaMediaClockRate* op_Implicit()
		{
			return m_native;
		}

		public static unsafe explicit operator OcaMediaClockRate(global::OcaNative.OcaMediaClockRate* value)
		{
			return new OcaMediaClockRate(value);
		}

		/// <summary>
		/// Non-null operands are compared natively; a null lhs equals only a null rhs, and a null
		/// rhs with a non-null lhs gives false.
		/// </summary>
		public static unsafe bool operator ==(OcaMediaClockRate lhs, OcaMediaClockRate rhs)
		{
			bool rvalue = false;

			if (null != (object)lhs)
			{
				if (null != (object)rhs)
				{
					global::OcaNative.OcaMediaClockRate* lhs0 = lhs.m_native;
					global::OcaNative.OcaMediaClockRate* rhs0 = rhs.m_native;
					bool local = global::OcaNative.NativeMethods.MediaClockRateEquals(lhs0, rhs0);
					rvalue = local;
				}
			}
			else
			{
				rvalue = null == (object)rhs;
			}

			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);

			return rvalue;
		}

		public static bool operator !=(OcaMediaClockRate lhs, OcaMediaClockRate rhs)
		{
			return !(lhs == rhs);
		}

		[HandleProcessCorruptedStateExceptions]
		protected void Dispose(bool disposing)
		{
			if (!disposing)
			{
				ReleaseNative();
			}
		}
	}
}
