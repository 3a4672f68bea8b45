using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PelvoLio
{
    /// <summary>
    /// The pooled tree nodes of one bus tree: parent rows and up to 64 parameter rows under each.
    /// </summary>
    public struct stNodes
    {
        public uint u32NumberOfParantNodes;
        public TreeNode[] ParantNodes;
        public TreeNode[,] ChildNodes;
    }

    /// <summary>
    /// One message line of the translation file.
    /// </summary>
    public struct stTRANSLATION_FILE_MSG
    {
        public uint u32PGN;
        /// <summary>For PGN 0xEF00 the value of data byte 7 that selects this message.</summary>
        public uint u32Value;
        public String sName;
    }

    /// <summary>
    /// One parameter line of the translation file.
    /// </summary>
    public struct stTRANSLATION_FILE_PARAMETER
    {
        public uint u32PGN;
        public String sName;
        public uint u32StartByte;
        public uint u32StartBit;
        public uint u32BitLength;
        public double dResolution;
        public double dOffset;
        public String sUnits;
        public uint[] au32Value;
        public String[] asValueName;
        public uint u32ValueCount;
    }

    /// <summary>
    /// The translation file as read by fnOpenTranslationFile.
    /// </summary>
    public struct stTRANSLATION
    {
        public stTRANSLATION_FILE_MSG[] stMessage;
        public stTRANSLATION_FILE_PARAMETER[] stParameter;
        public uint u32MsgCount;
        public uint u32ParameterCount;
    }

    /// <summary>
    /// A 32-bit value seen whole or as its four bytes, low byte first.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct FloatUnion
    {
        [FieldOffset(0)] public uint u32;
        [FieldOffset(0)] public byte u8_0;
        [FieldOffset(1)] public byte u8_1;
        [FieldOffset(2)] public byte u8_2;
    }

    /// <summary>
    /// A 64-bit raw value and the double it scales to, in the same storage.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct DoubleUnion
    {
        [FieldOffset(0)] public ulong u64;
        [FieldOffset(0)] public double db;
    }

    /// <summary>
    /// The form declares a field of this type and never calls it.
    /// </summary>
    public class SDCard
    {
    }
}
