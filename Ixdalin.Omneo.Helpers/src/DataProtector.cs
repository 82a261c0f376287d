using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Ixdalin.Omneo.Helpers
{
     [Obsolete("Use .NET System.Security.Cryptography.ProtectedData class instead")]
    /// <summary>
    /// Provides access to Data Protection API functions.
    /// </summary>
    public sealed class DataProtector
    {
        /// <summary>
        /// Encrypts data.
        /// </summary>
        /// <param name="unsafeData">A raw data to encrypt.</param>
        /// <param name="entropy">An entropy.</param>
        /// <returns>Returns Base64 string representation of the encrypted data.</returns>
        public static string Encrypt(byte[] unsafeData, byte[] entropy)
        {
            var cipherText = String.Empty;

            // Create structs to old the unsafeData array and entropy.
            var unsafeDataBlob = CreateBLOB(unsafeData);
            // A null entropy throws here when its Length is read, so callers must always pass an
            // array.
            var entropyBlob = CreateBLOB(entropy);
            var cipherTextBlob = new NativeMethods.DATA_BLOB();

            // Both input buffers must hold memory before the native call; if either is zero, the
            // method skips encryption and returns String.Empty.
            var ret = IntPtr.Zero != unsafeDataBlob.pbData 
                && IntPtr.Zero != entropyBlob.pbData;

            if (ret)
            {
                // Create an empty prompt struct.
                var ps = new NativeMethods.CRYPTPROTECT_PROMPTSTRUCT();
                InitPromptstruct(ref ps);

                // Flag 4 ties the key to this computer rather than to the current user, so any
                // account on the same machine that knows the entropy can decrypt the result.
                ret = NativeMethods.CryptProtectData(
                    ref unsafeDataBlob,
                    String.Empty,
                    ref entropyBlob,
                    IntPtr.Zero,
                    ref ps,
                    4, // CRYPTPROTECT_LOCAL_MACHINE
                    ref cipherTextBlob);
            }

            // This is reached only when both allocations and the native call succeeded; otherwise
            // cipherText keeps its empty initial value.
            if (ret)
            {
                // The size comes from the native output, so the copy matches exactly the bytes
                // produced.
                var cipherTextArray = new byte[cipherTextBlob.cbData];
                Marshal.Copy(cipherTextBlob.pbData, cipherTextArray, 0, cipherTextBlob.cbData);
                // Convert ciphertext bytes to base64 string.
                cipherText = Convert.ToBase64String(cipherTextArray);
            }

            // Free the blob and entropy.
            cipherTextBlob.Dispose();
            // Dispose frees only non-zero pointers, so these calls are harmless even when the
            // allocation above yielded zero.
            unsafeDataBlob.Dispose();
            entropyBlob.Dispose();

            return cipherText;
        }

        /// <summary>
        /// Decrypts data.
        /// </summary>
        /// <param name="cipherText">A Base64 string to decrypt.</param>
        /// <param name="entropy">An entropy.</param>
        /// <returns>Returns decrypted data.</returns>
        public static byte[] Decrypt(string cipherText, byte[] entropy)
        {
            // Null is the single failure signal: it is returned for null or empty text, non-Base64
            // text and a failed decryption alike.
            byte[] unsafeData = null;

            if (!String.IsNullOrEmpty(cipherText))
            {
                // FromBase64String throws before any buffer is allocated, so the catch below has
                // nothing to free.
                try
                {
                    // Create structs to old the encryptedText array and entropy.
                    var unsafeDataBlob = CreateBLOB(Convert.FromBase64String(cipherText));
                    var entropyBlob = CreateBLOB(entropy);

                    if (IntPtr.Zero != unsafeDataBlob.pbData 
                        && IntPtr.Zero != entropyBlob.pbData)
                    {
                        // Create an empty prompt struct.
                        var ps = new NativeMethods.CRYPTPROTECT_PROMPTSTRUCT();
                        InitPromptstruct(ref ps);

                        var outBlob = new NativeMethods.DATA_BLOB();
                        // The entropy passed here must equal the bytes given to Encrypt, and the
                        // machine must be the one that encrypted, or the call returns false and
                        // the method returns null.
                        if (NativeMethods.CryptUnprotectData(
                            ref unsafeDataBlob,
                            null,
                            ref entropyBlob,
                            IntPtr.Zero,
                            ref ps,
                            4, // CRYPTPROTECT_LOCAL_MACHINE
                            ref outBlob))
                        {
                            // Leaving unsafeData null when the call fails lets callers tell
                            // failure apart from an empty result.
                            unsafeData = new byte[outBlob.cbData];
                            Marshal.Copy(outBlob.pbData, unsafeData, 0, outBlob.cbData);
                        }

                        // Free the outBlob.
                        outBlob.Dispose();
                    }

                    // Free the blob and entropy.
                    unsafeDataBlob.Dispose();
                    entropyBlob.Dispose();
                }
                catch (FormatException) 
                {
                    // not base 64 data
                }
            }

            return unsafeData;
        }

        /// <summary>
        /// Create data structure.
        /// </summary>
        /// <param name="src">Contains an array of raw data.</param>
        /// <returns>Data structure of raw data.</returns>        
        private static NativeMethods.DATA_BLOB CreateBLOB(byte[] src)
        {
            // A null src throws a NullReferenceException at src.Length, before any memory is
            // allocated.
            var dest = new NativeMethods.DATA_BLOB();

            // Call Marshal.AllocHGlobal to get enough memory to copy the src array into.
            dest.pbData = Marshal.AllocHGlobal(src.Length);
            if (IntPtr.Zero != dest.pbData)
            {
                // cbData is set only after a successful allocation, so a failed blob reports zero
                // bytes along with a zero pointer.
                dest.cbData = src.Length;
                // Copy the src array into the allocated buffer.
                Marshal.Copy(src, 0, dest.pbData, src.Length);
            }

            // The caller owns the returned buffer and must call Dispose on this same variable,
            // because the struct is copied by value and freeing a copy leaves the original pointer
            // set.
            return dest;
        }

        /// <summary>
        /// Initializes CRYPTPROTECT_PROMPTSTRUCT structure.
        /// </summary>
        /// <param name="ps">The CRYPTPROTECT_PROMPTSTRUCT structure being initialized.</param>
        /// <remarks> 
        /// Store the size of the CRYPTPROTECT_PROMPTSTRUCT structure in field cbSize of the struct.
        /// Set hwndApp to zero and set szPrompt to NULL to indicate that there is no modal 
        /// user interface.  Set dwPromptFlags to zero so no unprotect prompts are required.
        /// </remarks>     
        private static void InitPromptstruct(
            ref NativeMethods.CRYPTPROTECT_PROMPTSTRUCT ps)
        {
            // The API reads cbSize to check the struct layout, so it must be the marshalled size
            // rather than a fixed number.
            ps.cbSize = Marshal.SizeOf(
                typeof(NativeMethods.CRYPTPROTECT_PROMPTSTRUCT));
            ps.dwPromptFlags = 0;
            ps.hwndApp = IntPtr.Zero;
            ps.szPrompt = null;
        }   

        /// <summary>
        /// The private constructor prevents instances; the class offers only static members.
        /// </summary>
        private DataProtector()
        {
        }

        /// <summary>
        /// Provides access to native methods.
        /// </summary>
        private static class NativeMethods
        {
            /// <summary>
            /// Encrypts the raw data.
            /// </summary>
            /// <param name="pDataIn">blob data</param>
            /// <param name="szDataDescr">Object description</param>
            /// <param name="pOptionalEntropy">Optional entropy</param>
            /// <param name="pvReserved">Reserved</param>
            /// <param name="pPromptStruct">Prompt</param>
            /// <param name="dwFlags">Flags</param>
            /// <param name="pDataOut">Encrypted text</param>
            /// <returns>true for success; false for failed;</returns>
            [DllImport(
                "Crypt32.dll", 
                EntryPoint = "CryptProtectData",
                CharSet = CharSet.Ansi,
                BestFitMapping = false,
                ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.U1)]
            public static extern bool CryptProtectData(
                ref DATA_BLOB pDataIn,
                string szDataDescr,
                ref DATA_BLOB pOptionalEntropy,
                IntPtr pvReserved,
                ref CRYPTPROTECT_PROMPTSTRUCT pPromptStruct,
                Int32 dwFlags,
                ref DATA_BLOB pDataOut);

            /// <summary>
            /// Decrypts the protected data.
            /// </summary>
            /// <param name="pDataIn">blob data</param>
            /// <param name="szDataDescr">Object description</param>
            /// <param name="pOptionalEntropy">Optional entropy</param>
            /// <param name="pvReserved">Reserved</param>
            /// <param name="pPromptStruct">Unprotect prompt struct</param>
            /// <param name="dwFlags">Flags</param>
            /// <param name="pDataOut">Decrypted text</param>
            /// <returns>true for success; false for failed;</returns>
            [DllImport(
                "Crypt32.dll",
                EntryPoint = "CryptUnprotectData",
                CharSet = CharSet.Ansi,
                BestFitMapping = false,
                ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.U1)]
            public static extern bool CryptUnprotectData(
                ref DATA_BLOB pDataIn,
                string szDataDescr,
                ref DATA_BLOB pOptionalEntropy,
                IntPtr pvReserved,
                ref CRYPTPROTECT_PROMPTSTRUCT pPromptStruct,
                Int32 dwFlags,
                ref DATA_BLOB pDataOut);

            /// <summary>
            /// A data structure to contain raw data.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            internal struct DATA_BLOB : IDisposable
            {
                /// <summary>
                /// The field order, a count followed by a pointer, must match the native DATA_BLOB
                /// layout because the struct is passed by reference.
                /// </summary>
                public int cbData;
                public IntPtr pbData;

                /// <summary>
                /// Destroys global memory.
                /// </summary>
                public void Dispose()
                {
                    if (IntPtr.Zero != pbData)
                    {
                        Marshal.FreeHGlobal(pbData);
                        // Zeroing the pointer makes a second Dispose on the same variable do
                        // nothing instead of freeing the memory twice.
                        pbData = IntPtr.Zero;
                    }
                }
            }

            /// <summary>
            /// Holds the prompt settings passed to the Data Protection API functions.
            /// </summary>
            /// <remarks>
            /// The prototype for Data Protection API encryption is defined at:
            /// http://msdn.microsoft.com/en-us/library/windows/desktop/aa380261.aspx
            /// </remarks>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            internal struct CRYPTPROTECT_PROMPTSTRUCT
            {
                /// <summary>
                /// These fields must stay in this order and keep these types so that the sequential
                /// layout matches the native prompt struct.
                /// </summary>
                public Int32 cbSize;
                public Int32 dwPromptFlags;
                public IntPtr hwndApp;
                public String szPrompt;
            }
        }
    }
}
