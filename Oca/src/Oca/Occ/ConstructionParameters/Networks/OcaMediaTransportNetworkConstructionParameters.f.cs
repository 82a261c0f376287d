
/*
 * Persists six alignment settings of a media transport network's construction parameters through
 * .NET serialization: three levels typed OcaDBfs and three gains typed OcaDB. GetObjectData writes
 * them under string keys after the base class writes its own entries. The protected deserializing
 * constructor reads them back by the same keys after its base constructor runs, so keys and types
 * on both sides must stay in step. The parameterless constructor starts all six at zero.
 */
using System;
using System.Runtime.Serialization;
using WorkerDataTypes = Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Networks
{
  [Serializable]
  public abstract partial class OcaMediaTransportNetworkConstructionParameters : OcaApplicationNetworkConstructionParameters
  {
    /// <summary>
    /// The specifics for the serializing of the OcaMediaTransportNetworkConstructionParameters
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Base entries go in first, matching the deserializing constructor, which chains to
      // base(info, context) before reading its own keys.
      base.GetObjectData(info, context);

      // Each key must match the one passed to GetValue below; a renamed key makes GetValue throw
      // SerializationException on load.
      info.AddValue("DefaultAlignmentLevel", DefaultAlignmentLevel);
      info.AddValue("MinAlignmentLevel", MinAlignmentLevel);
      info.AddValue("MaxAlignmentLevel", MaxAlignmentLevel);
      info.AddValue("DefaultAlignmentGain", DefaultAlignmentGain);
      info.AddValue("MinAlignmentGain", MinAlignmentGain);
      info.AddValue("MaxAlignmentGain", MaxAlignmentGain);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OcaMediaTransportNetworkConstructionParameters"/> class for deserializing this class
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    protected OcaMediaTransportNetworkConstructionParameters(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // The cast type must match what was stored: OcaDBfs for the three levels, OcaDB for the
      // three gains.
      m_defaultAlignmentLevel = (WorkerDataTypes.OcaDBfs)info.GetValue("DefaultAlignmentLevel", typeof(WorkerDataTypes.OcaDBfs));
      m_minAlignmentLevel = (WorkerDataTypes.OcaDBfs)info.GetValue("MinAlignmentLevel", typeof(WorkerDataTypes.OcaDBfs));
      m_maxAlignmentLevel = (WorkerDataTypes.OcaDBfs)info.GetValue("MaxAlignmentLevel", typeof(WorkerDataTypes.OcaDBfs));
      m_defaultAlignmentGain = (WorkerDataTypes.OcaDB)info.GetValue("DefaultAlignmentGain", typeof(WorkerDataTypes.OcaDB));
      m_minAlignmentGain = (WorkerDataTypes.OcaDB)info.GetValue("MinAlignmentGain", typeof(WorkerDataTypes.OcaDB));
      m_maxAlignmentGain = (WorkerDataTypes.OcaDB)info.GetValue("MaxAlignmentGain", typeof(WorkerDataTypes.OcaDB));
    }

    protected OcaMediaTransportNetworkConstructionParameters()
    {
      // With all six at zero, the default, minimum and maximum of each kind start equal until they
      // are set.
      m_defaultAlignmentLevel = (WorkerDataTypes.OcaDBfs)0f;
      m_minAlignmentLevel = (WorkerDataTypes.OcaDBfs)0f;
      m_maxAlignmentLevel = (WorkerDataTypes.OcaDBfs)0f;
      m_defaultAlignmentGain = (WorkerDataTypes.OcaDB)0f;
      m_minAlignmentGain = (WorkerDataTypes.OcaDB)0f;
      m_maxAlignmentGain = (WorkerDataTypes.OcaDB)0f;
    }


    private WorkerDataTypes.OcaDBfs m_defaultAlignmentLevel;
    private WorkerDataTypes.OcaDBfs m_minAlignmentLevel;
    private WorkerDataTypes.OcaDBfs m_maxAlignmentLevel;
    private WorkerDataTypes.OcaDB m_defaultAlignmentGain;
    private WorkerDataTypes.OcaDB m_minAlignmentGain;
    private WorkerDataTypes.OcaDB m_maxAlignmentGain;
  }
}
