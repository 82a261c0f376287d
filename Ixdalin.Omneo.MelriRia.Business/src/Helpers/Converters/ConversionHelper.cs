/*
 * Translates between the Dante and OCA encoding enumerations, and between OCA time intervals in
 * seconds and microsecond counts. The single-value encoding converters map the five shared members
 * (byte, L16, L24, L32, AES67) one to one. The collection converters run each element through
 * those in order, so an unknown value is logged and becomes the target enum's zero value without
 * stopping the conversion. The time helpers scale by one million in float arithmetic and need no
 * state or call order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Oca.Ocp1;
using Oca.Occ.DataTypes;
using Oca.HostInterface.Interfaces;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.DataTypes.Worker;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers.Converters
{
    public static class ConversionHelper
    {
        #region DanteEncoding and OcaEncoding Conversion

        /// <summary>
        /// Convert a DanteEncoding to a OcaEncoding
        /// </summary>
        /// <param name="danteEncoding"> the reference to the danteEncoding type</param>
        /// <returns></returns>
        public static OcaEncoding ConvertToOcaEncoding(DanteEncoding danteEncoding)
        {
            // Starts at the enum's default (zero) value, which is what the default branch leaves
            // in place after logging.
            OcaEncoding omneoEncoding = new OcaEncoding();

            switch (danteEncoding)
            {
                case DanteEncoding.byteEncoding:
                    omneoEncoding = OcaEncoding.Byte;
                    break;

                case DanteEncoding.L16Encoding:
                    omneoEncoding = OcaEncoding.L16;
                break;

                case DanteEncoding.L24Encoding:
                    omneoEncoding = OcaEncoding.L24;
                break;

                case DanteEncoding.L32Encoding:
                    omneoEncoding = OcaEncoding.L32;
                break;

                case DanteEncoding.AES67Encoding:
                    omneoEncoding = OcaEncoding.AES67;
                break;

                default:
                    OcfHostInterface.LogInfo("Unknown dante encoding {0}", danteEncoding);

                break;
            }

            return omneoEncoding;
        }

        /// <summary>
        /// Convert a OcaEncoding to a Dante Encoding
        /// </summary>
        /// <param name="omneoEncoding"> the reference to the OcaEncoding type</param>
        /// <returns></returns>
        public static DanteEncoding ConvertToDanteEncoding(this OcaEncoding omneoEncoding)
        {
            // As in ConvertToOcaEncoding, an unmatched input keeps this zero value and only writes
            // an info log entry.
            DanteEncoding danteEncoding = new DanteEncoding();

            switch (omneoEncoding)
            {
                case OcaEncoding.Byte:
                    danteEncoding = DanteEncoding.byteEncoding;
                    break;

                case OcaEncoding.L16:
                    danteEncoding = DanteEncoding.L16Encoding;
                    break;

                case OcaEncoding.L24:
                    danteEncoding = DanteEncoding.L24Encoding;
                    break;

                case OcaEncoding.L32:
                    danteEncoding = DanteEncoding.L32Encoding;
                    break;

                case OcaEncoding.AES67:
                    danteEncoding = DanteEncoding.AES67Encoding;
                    break;

                default:
                    OcfHostInterface.LogInfo("Unknown  omneo encoding {0}", omneoEncoding);
                    break;
            }

            return danteEncoding;
        }

        /// <summary>
        /// Convert a ReadOnlyCollection of OcaEncoding to a ReadOnlyCollection of DanteEncoding
        /// </summary>
        /// <param name="omneoEncodings">the reference to the OcaEncoding type collection. </param>
        /// <returns></returns>
        public static ReadOnlyCollection<DanteEncoding> ConvertToDanteEncodings(this ReadOnlyCollection<OcaEncoding> omneoEncodings)
        {
            // A null collection is rejected up front; an empty one yields an empty read-only
            // collection.
            if (omneoEncodings == null)
            {
                throw new ArgumentNullException("omneoEncodings");
            }

            IList<DanteEncoding> danteEncodingIList = new List<DanteEncoding>();

            foreach (OcaEncoding omneoEncoding in omneoEncodings)
            {
                //Convert to DanteEncoding
                danteEncodingIList.Add(ConvertToDanteEncoding(omneoEncoding));
            }

            // The wrapper is built over a new local list, so the result keeps the input order and
            // count and no caller holds the underlying list.
            return new ReadOnlyCollection<DanteEncoding>(danteEncodingIList);
        }

        /// <summary>
        /// Convert a ReadOnlyCollection of DanteEncoding to a ReadOnlyCollection of OcaEncoding
        /// </summary>
        /// <param name="danteEncodings"> the reference to the DanteEncoding type collection.</param>
        /// <returns></returns>
        public static ReadOnlyCollection<OcaEncoding> ConvertToOcaEncodings(ReadOnlyCollection<DanteEncoding> danteEncodings)
        {
            // Same pattern as ConvertToDanteEncodings: null throws, empty gives empty, and order
            // and count are preserved.
            if (danteEncodings == null)
            {
                throw new ArgumentNullException("danteEncodings");
            }

            IList<OcaEncoding> omneoIList = new List<OcaEncoding>();

            foreach (DanteEncoding danteEncoding  in danteEncodings)
            {
                //Convert to OcaEncoding
                omneoIList.Add(ConvertToOcaEncoding(danteEncoding));
            }

            return new ReadOnlyCollection<OcaEncoding>(omneoIList);
        }

        #endregion DanteEncoding and OcaEncoding Conversion

        #region OcaTimeInterval Calculation

        /// <summary>
        /// Multiplies seconds by one million and the cast to uint drops any fractional microsecond;
        /// for example 0.5 s gives 500000, and 1.5e-6 s gives about 1.5, which truncates to 1.
        /// </summary>
        public static uint OcaTimeIntervalToMicroseconds(this OcaTimeInterval time)
        {
            // Dante API uses microseconds, Omneo uses seconds.
            OcaTimeInterval microsecondsToSecondsFactor = (OcaTimeInterval)1000000f;
            return (uint)((float)time * (float)microsecondsToSecondsFactor);
        }

        /// <summary>
        /// Inverse of OcaTimeIntervalToMicroseconds: divides the count by one million, so 2500
        /// microseconds becomes 0.0025 s.
        /// </summary>
        public static OcaTimeInterval MicrosecondsToOcaTimeInterval(uint microseconds)
        {
            // The uint is first widened to float, which holds whole numbers exactly only up to
            // 16,777,216, so larger microsecond counts are rounded before the division.
            OcaTimeInterval time = (OcaTimeInterval)(float)microseconds;
            OcaTimeInterval microsecondsToSecondsFactor = (OcaTimeInterval)1000000f;
            return (OcaTimeInterval)((float)time / (float)microsecondsToSecondsFactor);
        }

        #endregion




    }
}
