/*
 * Managed layout of the engine's parameter block, copied to and from unmanaged memory by Marshal.
 * A C# struct keeps its fields in declared order, so order and types must match the native struct,
 * and iAlgo1BlockSize marshals as four inline ints.
 */
using System;
using System.Runtime.InteropServices;

namespace Japanese.ALPR.Server.AxNcamAlpr.Models
{
    public struct NEngineParam
    {
        public Int32 iUseAlgorithm1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int32[] iAlgo1BlockSize;
        public Int32 iUseAlgorithm2;
        public Int32 iAlgo2StepNum;
        public Int32 iAlgo2RangeMin;
        public Int32 iAlgo2RangeMax;

        public Int32 iUseAlgorithm3;
        public Int32 iAlgo3StepNum;
        public Int32 iAlgo3RangeMin;
        public Int32 iAlgo3RangeMax;

        public Int32 iWorkImageWidth;
        // 認識モード score mode  (NENGINE_SCORE_SECTION or NENGINE_SCORE_TOTAL)
        public Int32 iScoreMode;

        // for detect
        public Int32
        iDetectMinScore, iDetectMinWidth, iDetectTimeout;
    }
}
