/*
 * Managed layout of the engine's recognition result, filled by Marshal.PtrToStructure in
 * ClassifyNumberPlate, so field order and sizes must match the native struct. The four text parts
 * are fixed 16-character inline buffers, each with its own confidence beside a total. The vertex
 * coordinates are four inline ints each.
 */
using System.Runtime.InteropServices;

namespace Japanese.ALPR.Server.AxNcamAlpr.Models
{
    public struct NNumberData
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szClass;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szKana;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szArea;
        public float fAccNumber;
        public float fAccClass;
        public float fAccKana;
        public float fAccArea;
        public float fAccTotal;

        public int iPlateSize;
        public int iPlateColor;
        public int iThreshold;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iVertexX;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iVertexY;
        public int iAlgorithmNo;
    }
}
