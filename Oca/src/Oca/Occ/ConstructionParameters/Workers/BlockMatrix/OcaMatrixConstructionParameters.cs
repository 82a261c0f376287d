using System;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.BlockMatrix;

namespace Oca.Occ.ConstructionParameters.Workers.BlockMatrix
{
	using Sys = System;

	/// <summary>
	/// Native layout from offset 56: four 16-bit coordinates at 56, 58, 60 and 62, then two
	/// one-byte port counts at 64 and 65.
	/// </summary>
	[Serializable]
	public class OcaMatrixConstructionParameters : OcaWorkerConstructionParameters
	{
		/// <summary>
		/// m_native is the only link to the native block. Native returns it cast to the root type.
		/// </summary>
		unsafe private global::OcaNative.OcaMatrixConstructionParameters* m_native;
		/// <summary>
		/// These fields only feed OnDeserialization. The properties never read them.
		/// </summary>
		private OcaMatrixCoordinate m_minXSize;
		private OcaMatrixCoordinate m_maxXSize;
		private OcaMatrixCoordinate m_minYSize;
		private OcaMatrixCoordinate m_maxYSize;
		private OcaUint8 m_defaultPortsPerChannelInput;
		private OcaUint8 m_defaultPortsPerChannelOutput;

		/// <summary>
		/// The smallest acceptable value for MatrixX.
		/// </summary>
		unsafe public OcaMatrixCoordinate MinXSize
		{
			// KeepAlive keeps this wrapper reachable until the access through its native pointer
			// completes.
			get { var v = (OcaMatrixCoordinate)(*(Sys::UInt16*)((byte*)Native+56)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::UInt16*)((byte*)Native+56) = (Sys::UInt16)value; Sys::GC.KeepAlive(this); }
		}
		/// <summary>
		/// The largest acceptable value for MatrixX.
		/// </summary>
		unsafe public OcaMatrixCoordinate MaxXSize
		{
			get { var v = (OcaMatrixCoordinate)(*(Sys::UInt16*)((byte*)Native+58)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::UInt16*)((byte*)Native+58) = (Sys::UInt16)value; Sys::GC.KeepAlive(this); }
		}
		/// <summary>
		/// The smallest acceptable value for MatrixY.
		/// </summary>
		unsafe public OcaMatrixCoordinate MinYSize
		{
			get { var v = (OcaMatrixCoordinate)(*(Sys::UInt16*)((byte*)Native+60)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::UInt16*)((byte*)Native+60) = (Sys::UInt16)value; Sys::GC.KeepAlive(this); }
		}
		/// <summary>
		/// The largest acceptable value for MatrixY.
		/// </summary>
		unsafe public OcaMatrixCoordinate MaxYSize
		{
			get { var v = (OcaMatrixCoordinate)(*(Sys::UInt16*)((byte*)Native+62)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::UInt16*)((byte*)Native+62) = (Sys::UInt16)value; Sys::GC.KeepAlive(this); }
		}
		/// <summary>
		/// For EndPoints with portType=INPUT, the default port count when setPortPerChannelInput is called, or when this EndPoint is located in a higher level Matrix that calls setPortPerChannelInput due to a setMatrixSize call. The value defines the number of ports instantiated for each channel by setPortPerChannelInput. The custom factory can change the value depending on the channelCount of the peer EndPoint, or ignore this value entirely.
		/// </summary>
		unsafe public OcaUint8 DefaultPortsPerChannelInput
		{
			// The port counts are single bytes right after MaxYSize: 62 + 2 = 64 for input, and 65
			// for output.
			get { var v = (OcaUint8)(*(Sys::Byte*)((byte*)Native+64)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::Byte*)((byte*)Native+64) = (Sys::Byte)value; Sys::GC.KeepAlive(this); }
		}
		/// <summary>
		/// For EndPoints with portType=OUTPUT, the default port count when setPortPerChannelOutput is called, or when this EndPoint is located in a higher level Matrix that calls setPortPerChannelOutput due to a setMatrixSize call. The value defines the number of ports instantiated for each channel by setPortPerChannelOutput. The custom factory can change the value depending on the channelCount of the peer EndPoint, or ignore this value entirely.
		/// </summary>
		unsafe public OcaUint8 DefaultPortsPerChannelOutput
		{
			get { var v = (OcaUint8)(*(Sys::Byte*)((byte*)Native+65)); Sys::GC.KeepAlive(this); return v; }
			set { *(Sys::Byte*)((byte*)Native+65) = (Sys::Byte)value; Sys::GC.KeepAlive(this); }
		}

		/// <summary>
		/// Values are read through the properties, so what is written comes from native memory and
		/// not from the m_ fields.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("MinXSize", (object)MinXSize);
			info.AddValue("MaxXSize", (object)MaxXSize);
			info.AddValue("MinYSize", (object)MinYSize);
			info.AddValue("MaxYSize", (object)MaxYSize);
			info.AddValue("DefaultPortsPerChannelInput", (object)DefaultPortsPerChannelInput);
			info.AddValue("DefaultPortsPerChannelOutput", (object)DefaultPortsPerChannelOutput);
		}

		public override void OnDeserialization(object sender)
		{
			base.OnDeserialization(sender);
			// The setters write through Native, so these run after the base call. The six values
			// go back in the order they were declared.
			MinXSize = m_minXSize;
			MaxXSize = m_maxXSize;
			MinYSize = m_minYSize;
			MaxYSize = m_maxYSize;
			DefaultPortsPerChannelInput = m_defaultPortsPerChannelInput;
			DefaultPortsPerChannelOutput = m_defaultPortsPerChannelOutput;
		}

		unsafe protected override global::OcaNative.OcaRootConstructionParameters* Native
		{
			get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
		}
	}
}
