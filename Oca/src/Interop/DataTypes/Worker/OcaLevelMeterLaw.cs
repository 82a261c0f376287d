namespace Oca.Occ.DataTypes.Worker
{
	/// <summary>Lists the values for metering protocol</summary>
	public enum OcaLevelMeterLaw : byte
	{
		#region None 
		/// <summary>No metering law is identified</summary>
		None = 0,
		#endregion
		#region VuMeter 
		/// <summary>The law is for VU meter</summary>
		VuMeter = 1,
		#endregion
		#region StandardVuMeter 
		/// <summary>The law is for standard VU meter</summary>
		StandardVuMeter = 2,
		#endregion
		#region PPM1 
		/// <summary>The law is for a PPM1 meter</summary>
		PPM1Meter = 3,
		#endregion
		#region PPM2 
		/// <summary>The law is for PPM2 meter</summary>
		PPM2Meter = 4,
		#endregion
		#region LKFS
		/// <summary>The law is for LKFS meter</summary>
		LKFSMeter = 5,
		#endregion
		#region RMS
		/// <summary>The law is for RMS meter</summary>
		RMSMeter = 6,
		#endregion
		#region PeakMeter
		/// <summary>The law is for Peak meter</summary>
		PeakMeter = 7,
		#endregion
	}
}
