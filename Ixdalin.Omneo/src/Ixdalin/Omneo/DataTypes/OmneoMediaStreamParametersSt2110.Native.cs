/*
 * Reads ST 2110 stream parameters from a native object: the user, session and media label names
 * come back as OcaString casts of the native values, and the origin and destination addresses go
 * through ToAddress. ReleaseNative deletes the native object once and clears the pointer.
 */
namespace Ixdalin.Omneo.DataTypes
{
	using Oca.Occ.DataTypes;
	using Oca.Ocp1;

	/// <summary>
	/// The native half of the ST 2110 stream parameters: the native parameters and the values read
	/// from them.
	/// </summary>
	public sealed unsafe partial class OmneoMediaStreamParametersSt2110
	{
		/// <summary>
		/// Native parameters owned by this wrapper; null once ReleaseNative has run.
		/// </summary>
		private global::OcaNative.OmneoMediaStreamParametersSt2110* m_native;

		private OmneoMediaStreamParametersSt2110(global::OcaNative.OmneoMediaStreamParametersSt2110* native)
		{
			m_native = native;
		}

		public OcaString UserName => (OcaString)global::OcaNative.NativeMethods.GetUserName(m_native);

		public Ocp1NetworkAddress OriginAddress => ToAddress(global::OcaNative.NativeMethods.GetOriginAddress(m_native));

		public OcaString SessionName => (OcaString)global::OcaNative.NativeMethods.GetSessionName(m_native);

		public Ocp1NetworkAddress DestinationAddress => ToAddress(global::OcaNative.NativeMethods.GetDestinationAddress(m_native));

		public OcaString MediaLabel => (OcaString)global::OcaNative.NativeMethods.GetMediaLabel(m_native);

		/// <summary>
		/// A null native address gives null rather than an address object; otherwise the host and
		/// port are read from the native address.
		/// </summary>
		private static Ocp1NetworkAddress ToAddress(global::OcaNative.Ocp1NetworkAddress* native)
		{
			return (null == native) ? null : new Ocp1NetworkAddress((OcaString)global::OcaNative.NativeMethods.GetHostOrIPAddress(native), global::OcaNative.NativeMethods.GetPort(native));
		}

		/// <summary>
		/// The null check and the cleared field keep a repeated call from deleting the object
		/// twice.
		/// </summary>
		private void ReleaseNative()
		{
			if (null != m_native)
			{
				global::OcaNative.NativeMethods.delete((void*)m_native, (ulong)32);
				m_native = null;
			}
		}
	}
}
