/*
 * Root of the operational-control settings, owning the group list and the matrix, virtual-key and
 * variable lists, all registered as child entities. It builds two runtime buffers. The bit buffer
 * holds the matrix bits first and then one bit per virtual-key output. The float buffer holds four
 * bytes per variable. Defaults are written to a stream and current states are returned as arrays.
 * InitStates has to run before the current-state methods, because they read the per-item State
 * objects that it creates.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Melrevio.CZGLib.CZG;


namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class OperationalControl : CzgComponent2
    {
        public override string ComponentName => "OperationalControlSettings";

        public OcsGroupList Groups { get; }
        public MatrixOcsItemList MatrixList { get; }
        public VirtualKeyOcsItemList VirtualKeys { get; }
        public VariableOcsItemList Variables { get; }

        /// <summary>
        /// Keeps the event's backing field out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OcsParametersChanged;

        public OperationalControl(CzgConfig2 owner)
            : base(owner)
        {
            RegisterChildEntities(new CzgEntity[]
                {
                    Groups = new OcsGroupList(owner),
                    MatrixList = new MatrixOcsItemList(owner),
                    VirtualKeys = new VirtualKeyOcsItemList(owner),
                    Variables = new VariableOcsItemList(owner)
                });
        }
        public void OnParametersChanged()
        {
            // Raised with a null sender and null arguments, so handlers cannot rely on either.
            OcsParametersChanged?.Invoke(null, null);
        }
        /// <summary>
        /// The size in bits: the matrix space plus one bit per virtual-key output.
        /// </summary>
        public int GetBoolBufferSize()
        {
            return MatrixList.OccupiedSpaceInBuffer + VirtualKeys.OccupiedSpaceInBuffer;
        }
        public int GetAnalogBufferSize()
        {
            return Variables.OccupiedSpaceInBuffer;
        }
        public void SaveDefaultBitBufferState(Stream stream)
        {
            var boolBufferList = MatrixList.GetDefaultStateBufferBits();
            boolBufferList.AddRange(VirtualKeys.GetDefaultStateBufferBits());
            // Bits are packed eight per byte, and the byte count is rounded up to an even number,
            // so 20 bits need 3 bytes, padded to 4.
            var byteCount = (int)Math.Ceiling(boolBufferList.Count / 8.0);
            if (byteCount % 2 != 0)     // повторяем логику записи дефолтного состояния буфера OCS по стандарту по 2 байта
                byteCount++;
            var defaultStateBuffer = new byte[byteCount];
            Array.Clear(defaultStateBuffer, 0, defaultStateBuffer.Length);
            // Bit i goes into byte i/8 at position i%8, least significant bit first, so bit 10
            // sets 0x04 in byte 1.
            for (var i = 0; i < boolBufferList.Count; i++)
                if (boolBufferList[i])
                    defaultStateBuffer[i / 8] |= (byte)(1 << (i % 8));
            stream.Write(defaultStateBuffer, 0, defaultStateBuffer.Length);
        }
        public byte[] GetBitBufferState()
        {
            var boolBufferList = MatrixList.GetStateBufferBits();
            boolBufferList.AddRange(VirtualKeys.GetStateBufferBits());
            if (boolBufferList.Count > 0) // надо кратное 16 (возможно баг ПМО 505 и 504 платформ, которые всегда отправляют данные длиной в 16)
            {
                // When the count is already a multiple of 16 nothing is added; 20 bits
                // become 32, and 16 stay 16.
                var missingCount = (16 - boolBufferList.Count % 16) % 16;
                if (missingCount > 0)
                    boolBufferList.AddRange(new bool[missingCount]);
            }
            // Packs the bits the same way as the default buffer, and an empty bit list yields an
            // empty array.
            var byteList = new byte[(int) Math.Ceiling(boolBufferList.Count/8.0)];
            Array.Clear(byteList, 0, byteList.Length);
            for (var i = 0; i < boolBufferList.Count; i++)
                if (boolBufferList[i])
                    byteList[i / 8] |= (byte)(1 << (i % 8));
            return byteList;
        }
        public void SaveDefaultFloatBufferState(Stream stream)
        {
            var initBufferList = Variables.GetDefaultStateBuffer();
            // Each variable contributes four bytes from BitConverter, in machine byte order.
            stream.Write(initBufferList.ToArray(), 0, initBufferList.Count);
        }
        public byte[] GetFloatBufferState()
        {
            return Variables.GetStateBuffer().ToArray();
        }

        /// <summary>
        /// A null on either side gives false. Otherwise it stops at the first part that differs.
        /// </summary>
        public static bool StructureEquals(OperationalControl os1, OperationalControl os2)
        {
            if (os1 == null || os2 == null)
                return false;
            if(!os1.Groups.StructEquals(os2.Groups))
                return false;
            if (!os1.Variables.StructEquals(os2.Variables))
                return false;
            if (!os1.VirtualKeys.StructEquals(os2.VirtualKeys))
                return false;
            return os1.MatrixList.StructEquals(os2.MatrixList);
        }
        /// <summary>
        /// Creates runtime state for each item, and variables and keys that already have a state
        /// keep it.
        /// </summary>
        public void InitStates()
        {
            MatrixList.InitStatesBuffers();
            Variables.InitStates();
            VirtualKeys.InitStates();
        }
    }
}
