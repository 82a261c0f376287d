/*
 * Holds a device sample rate as text plus the supported OCA media clock rates, keyed by the text
 * of each rate's nominal value. Lookups by the device rate only hit when that string is formatted
 * the same way as the keys. The float constructor leaves the supported set empty, so the OCA
 * lookups then return null or zero.
 */
using System;
using System.Collections.Generic;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Sampling;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    public class SampleRateInformationModel
    {
        private string m_deviceSampleRate;

        private Dictionary<string, OcaMediaClockRate> m_supportedSampleRates;

        public string DeviceSampleRate
        {
            get { return m_deviceSampleRate; }
        }


        public Dictionary<string, OcaMediaClockRate> SupportedSampleRates
        {
            get
            {
                return m_supportedSampleRates;
            }
        }


        /// <param name="deviceSampleRate"></param>
        public SampleRateInformationModel(float deviceSampleRate)
        {
            // This text is parsed back by GetDanteSampleRate and GetSampleRate, so 48000f is
            // stored as "48000" and read again as 48000.
            m_deviceSampleRate = deviceSampleRate.ToString();
            m_supportedSampleRates = new Dictionary<string, OcaMediaClockRate>();

        }


        /// <param name="deviceSampleRate"></param>
        /// <param name="supportedSampleRates"></param>
        public SampleRateInformationModel(OcaMediaClockRate deviceSampleRate, List<OcaMediaClockRate> supportedSampleRates)
        {
            if (null == deviceSampleRate)
            {
                throw new System.ArgumentNullException("deviceSampleRate");
            }

            if (null == supportedSampleRates)
            {
                throw new System.ArgumentNullException("supportedSampleRates");
            }

            m_deviceSampleRate = deviceSampleRate.NominalRate.ToString();
            m_supportedSampleRates = new Dictionary<string, OcaMediaClockRate>();

            foreach (OcaMediaClockRate item in supportedSampleRates)
            {
                // Two entries with the same nominal rate give the same key, and Dictionary.Add
                // then throws ArgumentException.
                m_supportedSampleRates.Add(item.NominalRate.ToString(), item);
            }
        }

        /// <param name="sampleRate"></param>
        /// <returns></returns>
        public OcaMediaClockRate GetOcaSampleRate(string sampleRate)
        {
            OcaMediaClockRate ocaSampleRateClockSpecific = null;
            // A string not in the set leaves the result null; a null string makes the dictionary
            // throw ArgumentNullException.
            m_supportedSampleRates.TryGetValue(sampleRate, out ocaSampleRateClockSpecific);
            
            return ocaSampleRateClockSpecific;
        }

        /// <summary>
        /// Returns the current sample rate.
        /// </summary>
        /// <example>48000Hz</example>
        public float GetDanteSampleRate()
        {
            float rateValue = 0.0f; 
            // Text that does not parse yields 0 instead of an exception.
            if (!float.TryParse(m_deviceSampleRate, out rateValue))
            {
                rateValue = 0.0f;
            }

            return rateValue;
        }

        /// <returns></returns>
        public OcaFrequency GetOcaNominalRate()
        {
            OcaFrequency sampleRate = (OcaFrequency)0f;
            if (null != m_supportedSampleRates)
            {
                OcaMediaClockRate specificSampleRateClock = null;
                // The device rate string is the key, so a nominal rate comes back only when the
                // device rate is itself among the supported ones; otherwise the result stays 0.
                this.m_supportedSampleRates.TryGetValue(this.m_deviceSampleRate, out specificSampleRateClock);
                if (null != specificSampleRateClock)
                {
                    sampleRate = specificSampleRateClock.NominalRate;
                }
            }

            return sampleRate;
        }

        /// <summary>
        /// Returns the current sample rate.
        /// </summary>
        public float GetSampleRate()
        {
            float allowedSampleRate = 0;
            bool valueCollected = float.TryParse(this.m_deviceSampleRate, out allowedSampleRate);
            // Only a failed parse falls back to the nominal rate of the matching supported entry,
            // and that is 0 when none matches.
            if (!valueCollected)
            {
                OcaFrequency nominalRate = this.GetOcaNominalRate();
                allowedSampleRate = (float)nominalRate;
            }

            return allowedSampleRate;
        }


        /// <returns></returns>
        public List<string> GetSupportedSampleRates()
        {
            // A new list, so callers can change it without touching the dictionary.
            return new List<string>(SupportedSampleRates.Keys);
        }
    }
}
