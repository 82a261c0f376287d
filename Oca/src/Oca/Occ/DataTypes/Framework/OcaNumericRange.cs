using System;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Range of a numeric property: its smallest and largest value and the step between values
    /// (zero for a continuous value).
    /// </summary>
    [Serializable]
    public sealed class OcaNumericRange<T> where T : struct, IComparable<T>
    {
        private T m_minimum;

        private T m_maximum;

        private T m_step;

        public OcaNumericRange(T minimum, T maximum, T step)
        {
            m_minimum = minimum;
            m_maximum = maximum;
            m_step = step;
        }

        public T Minimum
        {
            get
            {
                return m_minimum;
            }
        }

        public T Maximum
        {
            get
            {
                return m_maximum;
            }
        }

        public T Step
        {
            get
            {
                return m_step;
            }
        }
    }
}
