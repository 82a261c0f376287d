using Oca.Occ.DataTypes.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    /// <summary>
    /// Responsible for generating a GUID referenced by a string
    /// </summary>
    public static class GuidGenerator
    {
        private static object s_guidLocker = new object();   
        private static IDictionary<string, GuidInfo> s_guids = new Dictionary<string, GuidInfo>();

        /// <summary>
        /// Generate a GUID referenced by a string
        /// </summary>
        /// <param name="input">the unique name</param>
        /// <returns>the generated guid</returns>
        public static Guid RetrieveGuid(string input)
        {
            Guid guid = Guid.Empty;

            // One lock covers the lookup, the insert and the count change so concurrent callers
            // get the same GUID for one name.
            lock (s_guidLocker)
            {
                if (!s_guids.Keys.Contains(input))
                {
                    s_guids.Add(input, new GuidInfo(input));
                }

                // Every call adds a reference, including the first, so each RetrieveGuid needs a
                // matching ReleaseGuid.
                s_guids[input].ReferenceCount++;
                guid = s_guids[input].ReferenceID;
            }

            return guid;
        }

        /// <summary>
        /// Releases the GUID reference
        /// </summary>
        /// <param name="input">string that identifies the GUID</param>
        public static void ReleaseGuid(string input)
        {
            lock (s_guidLocker)
            {
                if (s_guids.Keys.Contains(input))
                {
                    // Releasing a name that is not held does nothing; the entry is removed when
                    // the count reaches zero, so a later RetrieveGuid gets a new GUID.
                    s_guids[input].ReferenceCount--;

                    if (s_guids[input].ReferenceCount == 0)
                    {
                        s_guids.Remove(input);
                    }
                }
            }
        }
        /// <summary>
        /// Returns True as Device is known
        /// </summary>
        /// <param name="unique"></param>
        /// <returns>Returns True as Device is known</returns>
        public static bool IsDeviceKnown(string unique)
        {
            bool Isknown=false;
            lock (s_guidLocker)
            {
                if (s_guids.Keys.Contains(unique))
                {
                    Isknown = true;                  
                }
            }

            return Isknown;
        }
        /// <summary>
        /// Class used internally map a guid to a string reference
        /// </summary>
        private class GuidInfo
        {
            private string m_name;
            private Guid m_referenceID;
            /// <summary>
            /// ushort count: after 65535 references it wraps to 0 without an error.
            /// </summary>
            private ushort m_referenceCount;
            
            internal string Name { get { return m_name; } }
            internal Guid ReferenceID { get { return m_referenceID; } }
            internal ushort ReferenceCount { get { return m_referenceCount; } set { m_referenceCount = value; } }

            internal GuidInfo(string inputString)
            {
                m_name = inputString;
                m_referenceID = Guid.NewGuid();
                m_referenceCount = 0;
            }
        }
}
}
