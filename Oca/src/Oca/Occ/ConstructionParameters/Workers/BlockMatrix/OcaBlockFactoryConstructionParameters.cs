/*
 * Construction parameters with no fields of their own. Only Native is overridden, exposing the
 * typed native pointer as the root parameter type.
 */
using System;

namespace Oca.Occ.ConstructionParameters.Workers.BlockMatrix
{
	[Serializable]
	public class OcaBlockFactoryConstructionParameters : OcaWorkerConstructionParameters
	{
		unsafe private global::OcaNative.OcaBlockFactoryConstructionParameters* m_native;

		unsafe protected override global::OcaNative.OcaRootConstructionParameters* Native
		{
			get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
		}
	}
}
