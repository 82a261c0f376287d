using System;
using System.Linq;
using Oca.Occ.Proxies.Workers;
using Oca.Occ.DataTypes.BlockMatrix;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;

namespace Oca.Occ.Proxies.Workers.BlockMatrix
{
    /// <summary>
    /// Client-side proxy for one matrix object within one session. Every call goes straight to the
    /// native library and returns its result code as OcaStatus. Nothing is cached here.
    /// </summary>
    public class OcaMatrixProxy : OcaWorkerProxy
    {
        public OcaMatrixProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        { }

        /// <summary>
        /// Set the current cursor to a cell coordinate.
        /// The index (1, 1) is located at the lower left corner as seen from HWC facing the matrix
        /// </summary>
        /// <param name="x">The x coordinate</param>
        /// <param name="y">The y coordinate</param>
        public OcaStatus SetCurrentXY(OcaMatrixCoordinate x, OcaMatrixCoordinate y)
        {
            // The target object number is read once and passed to the native call as a 32-bit
            // value.
            OcaONo ono = this.TargetONo;

            

            OCALib_Retvals retVal;

            // Call the C wrapper excepts object number cast to a u_long 
            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_SetCurrentXY(
                                        (UInt16)SessionID,
                                        (UInt32)ono,
                                        (UInt16)x,
                                        (UInt16)y);





            // The casts keep the numeric code unchanged, so OCALib_Retvals and OcaStatus must hold
            // matching values for every code.
            return (OcaStatus) retVal;


        }


        /// <summary>
        /// Confirmation step for SetCurrentXY. Only the session and the handle reach the native
        /// call, so the handle alone must identify the request. The target object number plays no
        /// part here.
        /// </summary>
        public OcaStatus EndSetCurrentXY(OcaUint32 handle)
        {
            OCALib_Retvals retVal;

            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_EndSetCurrentXY(
                                        (UInt16)SessionID, (UInt32)handle);




            return (OcaStatus)retVal;

        }

        /// <summary>
        /// Set the size of the matrix.
        /// </summary>
        /// <param name="xSize">The number of columns of the matrix</param>
        /// <param name="ySize">The number of rows of the matrix</param>
        public OcaStatus SetSize(OcaMatrixCoordinate xSize, OcaMatrixCoordinate ySize)
        {

            OcaONo ono = this.TargetONo;



            OCALib_Retvals retVal;

            // Call the C wrapper excepts object number cast to a u_long 
            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_SetSize(
                                        (UInt16)SessionID,
                                        (UInt32)ono,
                                        (UInt16)xSize,
                                        (UInt16)ySize);





            return (OcaStatus)retVal;

        }

        /// <summary>
        /// Like EndSetCurrentXY, this relies on the handle, not the target object, to select the
        /// request.
        /// </summary>
        public OcaStatus EndSetSize(OcaUint32 handle)
        {
            OCALib_Retvals retVal;

            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_EndSetSize(
                                        (UInt16)SessionID, (UInt32)handle);




            return (OcaStatus)retVal;
        }

        
        /// <summary>
        /// Confirmation call for member changes. Like the other End calls, it passes only the
        /// session and the handle.
        /// </summary>
        public OcaStatus EndSetMembers(OcaUint32 handle)
        {
            OCALib_Retvals retVal;

            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_EndSetMembers(
                                        (UInt16)SessionID, (UInt32)handle);




            return (OcaStatus)retVal;
        }

        /// <summary>
        /// Sets the member at the specified coordinate in the matrix.
        /// </summary>
        /// <param name="x">The x coordinate</param>
        /// <param name="y">The y coordinate</param>
        /// <param name="memberONo">The member object number</param>
        public OcaStatus SetMember(OcaMatrixCoordinate x, OcaMatrixCoordinate y, OcaONo memberONo)
        {
            // Coordinates go to the native layer as 16-bit values. The member object number goes
            // as 32-bit, the same width used for the target.
            OcaONo ono = this.TargetONo;



            OCALib_Retvals retVal;

            // Call the C wrapper excepts object number cast to a u_long 
            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_SetMember(
                                        (UInt16)SessionID,
                                        (UInt32)ono,
                                        (UInt16)x,
                                        (UInt16)y,
                                        (UInt32)memberONo);





            return (OcaStatus)retVal;
        }


        public OcaStatus EndSetMember(OcaUint32 handle)
        {
            OCALib_Retvals retVal;

            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_EndSetMember(
                                        (UInt16)SessionID, (UInt32)handle);





            return (OcaStatus)retVal;
        }

    
        /// <summary>
        /// The proxy to a client that has implemented the following methods : 
        /// SetXY, SetSize,SetMember, SetPortsPerRow and SetPortsPerColumn
        /// </summary>
        public OcaStatus SetProxy(OcaONo oNo)
        {
            // Both the matrix's own object number and the new proxy object number cross as 32-bit
            // values.
            OcaONo ono = this.TargetONo;



            OCALib_Retvals retVal;

            // Call the C wrapper excepts object number cast to a u_long 
            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_SetProxy(
                                        (UInt16)SessionID,
                                        (UInt32)ono,
                                        (UInt32)oNo);





            return (OcaStatus)retVal;
        }


        public OcaStatus EndSetProxy(OcaUint32 handle)
        {
            OCALib_Retvals retVal;

            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_EndSetProxy(
                                        (UInt16)SessionID, (UInt32)handle);





            return (OcaStatus)retVal;
        }

     
        /// <summary>
        /// The port count crosses as a single byte, so it can only carry 0 to 255.
        /// </summary>
        public OcaStatus SetPortsPerRow(OcaUint8 ports)
        {

            OcaONo ono = this.TargetONo;



            OCALib_Retvals retVal;

            // Call the C wrapper excepts object number cast to a u_long 
            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_SetPortsPerRow(
                                        (UInt16)SessionID,
                                        (UInt32)ono,
                                        (byte)ports);





            return (OcaStatus)retVal;

        }


        /// <summary>
        /// Confirmation for SetPortsPerRow, keyed only by session and handle.
        /// </summary>
        public OcaStatus EndSetPortsPerRow(OcaUint32 handle)
        {
            OCALib_Retvals retVal;

            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_EndSetPortsPerRow(
                                        (UInt16)SessionID, (UInt32)handle);





            return (OcaStatus)retVal;
        }

        /// <summary>
        /// Same single-byte rule as SetPortsPerRow. Row and column counts are set by separate calls
        /// and confirmed separately.
        /// </summary>
        public OcaStatus SetPortsPerColumn(OcaUint8 ports)
        {
            OcaONo ono = this.TargetONo;



            OCALib_Retvals retVal;

            // Call the C wrapper excepts object number cast to a u_long 
            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_SetPortsPerColumn(
                                        (UInt16)SessionID,
                                        (UInt32)ono,
                                        (byte)ports);





            return (OcaStatus)retVal;
        }

        public OcaStatus EndSetPortsPerColumn(OcaUint32 handle)
        {
            OCALib_Retvals retVal;

            retVal = (OCALib_Retvals)global::OcaNative.OcaLibNative.OcaMatrix_EndSetPortsPerColumn(
                                        (UInt16)SessionID, (UInt32)handle);





            return (OcaStatus)retVal;
        }

    }
}
