/*
 * Builds and parses IEC 60870-5-103 link-layer frames over a serial or TCP transport. The Form
 * methods set the control byte, address and optional user data and encode them into bBytes, which
 * Send writes; Receive reads a frame and feeds it byte by byte to the AppendByte state machine,
 * which stores the decoded control byte, address and UserData in the same fields. One instance
 * therefore holds either the last frame built or the last frame received. Handled shapes are the
 * single byte 0xE5, a five-byte fixed frame starting with 0x10, and a variable frame starting with
 * 0x68.
 */
using System;
using System.Threading;
using Melrevio.IEC103.IO.AuxClasses;
using Melrevio.IEC103.IO.TransportLayer;


namespace Melrevio.IEC103.IO.IEC103
{
    public class LinkLevelPacket : IDisposable
    {
        readonly ITransport receiver;
        /// <summary>
        /// Large enough for a variable frame with the largest one-byte length field: 255 + 6 = 261
        /// bytes.
        /// </summary>
        readonly byte[] currentReadingBuffer = new byte[262];
        public byte[] UserData;
        byte bAddress;
        byte[] bBytes;
        byte bControl;
        bool bIsFull;
        int iCheckSumm = 0;
        /// <summary>
        /// Bytes still expected as counted by the length field of a variable frame.
        /// </summary>
        int iLength = 0;
        /// <summary>
        /// Current step of the AppendByte parser; any value without its own case, such as 0, means
        /// waiting for a start byte.
        /// </summary>
        int iSost = 0;

        #region IDisposable Members

        public void Dispose()
        {
            receiver.Dispose();
        }

        #endregion

        /// <summary>
        /// Bit 0x40 of the control byte; like the other flag setters it clears one bit and sets it
        /// from value, leaving the rest intact.
        /// </summary>
        public bool PRM
        {
            get { return (bControl & 0x40) > 0; }
            set { bControl = (byte)((bControl & 0xBF) | (value ? 0x40 : 0x00)); }
        }

        public bool FCB_ACD
        {
            get { return (bControl & 0x20) > 0; }
            set { bControl = (byte)((bControl & 0xDF) | (value ? 0x20 : 0x00)); }
        }

        public bool FCV_DFC
        {
            get { return (bControl & 0x10) > 0; }
            set { bControl = (byte)((bControl & 0xEF) | (value ? 0x10 : 0x00)); }
        }

        public byte Function
        {
            get { return (byte)(bControl & 0x0F); }
            // The low four bits hold the function code; value is ORed in unmasked, so it must be
            // 0..15 to leave the flag bits alone.
            set { bControl = (byte)((bControl & 0xF0) | value); }
        }

        public byte Address
        {
            get { return bAddress; }
            set { bAddress = value; }
        }

        public bool IsFull => bIsFull;

        public LinkLevelPacket(string portName, int baudRate, int timeout)
        {
            receiver = new TransportSerialPort(portName, baudRate, System.IO.Ports.Handshake.None,
                                           System.IO.Ports.Parity.Even,
                                           8, System.IO.Ports.StopBits.One, timeout);
        }

        public LinkLevelPacket(string localAddress, int localPort, string remoteAddress, int remotePort, int timeout)
        {
            receiver = new TransportTCP(localAddress, localPort, remoteAddress, remotePort, timeout);
        }

        public void Send()
        {
            // Writes whatever the last Form method encoded; without a prior Form call bBytes is
            // null.
            receiver.Write(bBytes);
        }

        public bool Receive()
        {
            iSost = 0;
            var count = receiver.Read(currentReadingBuffer, 0, 5);

            if (count > 0)
            {
                // Variable frame: the first five bytes are 0x68, L, L, 0x68 and the control byte,
                // so L + 1 bytes remain (address, L - 2 data bytes, checksum, end byte); with L =
                // 5 that is 6 more bytes, 11 in all.
                if (currentReadingBuffer[0] == 0x68)
                {
                    count = receiver.Read(currentReadingBuffer, 5, currentReadingBuffer[1] + 1);
                    count += 5;
                }
                for (var i = 0; i < count; i++)
                    if (AppendByte(currentReadingBuffer[i])) return IsFull;
                return IsFull;
            }
            return false;
        }

        public bool SendAndReceive(int timeoutForDeviceReadyResponse)
        {
            Send();
            // The fixed pause gives the device time to answer before reading; the result only says
            // whether a complete frame arrived.
            Thread.Sleep(timeoutForDeviceReadyResponse);
            Receive();
            return IsFull;
        }


        bool AppendByte(byte readingByte)
        {
            //clearing last packet
            switch (iSost)
            {
                // Clears the previous frame and looks for a start byte. 0xE5 is a complete
                // acknowledgement by itself and is stored as control byte 0xFF; bytes other than
                // 0x10 and 0x68 are skipped.
                default:
                    bIsFull = false;
                    iCheckSumm = 0;
                    UserData = null;
                    if (readingByte == 0xE5)
                    {
                        bControl = 0xFF;
                        bIsFull = true;
                    }
                    if (readingByte == 0x10) iSost = 1;
                    if (readingByte == 0x68) iSost = 5;
                    break;
                case 1:
                    bControl = readingByte;
                    iCheckSumm = readingByte;
                    iSost = 2;
                    break;
                case 2:
                    bAddress = readingByte;
                    iCheckSumm = (iCheckSumm + readingByte) % 256;
                    iSost = 11;
                    break;
                case 5:
                    iLength = readingByte;
                    iSost = 6;
                    break;
                case 6:
                    if (iLength < 2) throw new Exception("Неверный формат принятого пакета. Длина неверна");
                    // L counts the control byte, the address and the data, so the data array gets
                    // L - 2 bytes; the second copy of L read here is not compared with the first.
                    UserData = new byte[iLength - 2];
                    iSost = 7;
                    break;
                case 7:
                    iSost = 8;
                    break;
                case 8:
                    bControl = readingByte;
                    iCheckSumm = (iCheckSumm + readingByte) % 256;
                    iLength--;
                    iSost = 9;
                    break;
                case 9:
                    bAddress = readingByte;
                    iCheckSumm = (iCheckSumm + readingByte) % 256;
                    iLength--;
                    iSost = iLength == 0 ? 11 : 10;
                    break;
                case 10:
                    if (iLength <= 0 || iLength > UserData.Length) throw new Exception("Неверный формат принятого пакета. Длина неверна");
                    // Data is filled from the front as L counts down: with 3 data bytes, iLength
                    // values 3, 2, 1 write indexes 0, 1, 2.
                    UserData[UserData.Length - iLength] = readingByte;
                    iLength--;
                    if (iLength == 0) iSost = 11;
                    iCheckSumm = (iCheckSumm + readingByte) % 256;
                    break;
                case 11:
                    // The checksum is the sum of control, address and data bytes modulo 256; a
                    // mismatch, like a bad length or end byte, throws instead of returning false.
                    if (iCheckSumm != readingByte) throw new Exception("Неверный формат принятого пакета. Контрольная сумма");
                    iSost = 12;
                    break;
                case 12:
                    if (readingByte != 0x16) throw new Exception("Неверный формат принятого пакета. Окончание");
                    bIsFull = true;
                    break;
            }
            return bIsFull;
        }

        void FormFlagsFCV_DCF_FCB_ACD()
        {
            FCV_DFC = false;
            // FCV ends up set for functions 3, 10 and 11 and clear for all others, whatever the
            // Form method set; FCB is toggled, so callers preset it to the opposite of the bit to
            // be sent, and function 0 always goes out with FCB clear.
            if (Function == 3 || Function == 10 || Function == 11) FCV_DFC = true;
            FCB_ACD = !FCB_ACD;
            if (Function == 0) FCB_ACD = false;
        }

        void GetBytesByStructureWithoutUserData()
        {
            FormFlagsFCV_DCF_FCB_ACD();
            bBytes = new byte[5];
            bBytes[0] = 0x10;
            bBytes[1] = bControl;
            bBytes[2] = Address;
            bBytes[3] = (byte)((bControl + Address) % 0x100);
            bBytes[4] = 0x16;
        }

        void GetBytesByStructureWithUserData()
        {
            FormFlagsFCV_DCF_FCB_ACD();

            bBytes = new byte[UserData.Length + 8];
            bBytes[0] = 0x68;
            // The length, sent twice, counts control, address and data; with 3 data bytes it is 5
            // and the frame is 11 bytes long.
            bBytes[1] = (byte)(UserData.Length + 2);
            bBytes[2] = (byte)(UserData.Length + 2);
            bBytes[3] = 0x68;
            bBytes[4] = bControl;
            bBytes[5] = bAddress;
            byte checkSumm = (byte)((bControl + bAddress) % 256);
            for (var i = 0; i < UserData.Length; i++)
            {
                bBytes[i + 6] = UserData[i];
                checkSumm = (byte)((checkSumm + UserData[i]) % 256);
            }
            bBytes[UserData.Length + 6] = checkSumm;
            bBytes[UserData.Length + 7] = 0x16;
        }

        public bool FormResetRemote(byte address)
        {
            PRM = true;
            // Function 0 forces FCB clear after the toggle, so apart from PRM the frame carries no
            // flags.
            FCB_ACD = false;
            FCV_DFC = false;
            Function = 0;
            Address = address;
            GetBytesByStructureWithoutUserData();
            return false;
        }

        public bool FormResetUserProcess(bool bFCB, byte address)
        {
            PRM = true;
            // After the toggle this frame carries FCB equal to !bFCB while bFCB itself is
            // returned; FormRequestDataPresent and FormRequestChanelState behave the same way.
            FCB_ACD = bFCB;
            FCV_DFC = false;
            Function = 1;
            Address = address;
            GetBytesByStructureWithoutUserData();
            return bFCB;
        }

        public bool FormUserData_RequestConfirm(bool bFCB, byte address, byte[] bUserData)
        {
            PRM = true;
            // After the toggle the frame carries FCB equal to bFCB and the method returns !bFCB;
            // FormRequestDataClass1 and FormRequestDataClass2 follow the same pattern.
            FCB_ACD = !bFCB;
            FCV_DFC = true;
            Function = 3;
            Address = address;
            UserData = bUserData;
            GetBytesByStructureWithUserData();
            return !bFCB;
        }

        public bool FormUserData_Request(bool bFCB, byte address, byte[] bUserData)
        {
            PRM = true;
            FCB_ACD = !bFCB;
            // Function 4 is not among those for which the flag step sets FCV, so this frame goes
            // out with FCV clear and FCB equal to bFCB.
            FCV_DFC = true;
            Function = 4;
            Address = address;
            UserData = bUserData;
            GetBytesByStructureWithUserData();
            return !bFCB;
        }

        public bool FormResetFCB(byte address)
        {
            PRM = true;
            // The toggle leaves FCB set in the sent frame for function 7, while false is returned.
            FCB_ACD = false;
            FCV_DFC = false;
            Function = 7;
            Address = address;
            GetBytesByStructureWithoutUserData();
            return false;
        }

        public bool FormRequestDataPresent(bool bFCB, byte address)
        {
            PRM = true;
            FCB_ACD = bFCB;
            FCV_DFC = false;
            Function = 8;
            Address = address;
            GetBytesByStructureWithoutUserData();
            return bFCB;
        }

        public bool FormRequestChanelState(bool bFCB, byte address)
        {
            PRM = true;
            FCB_ACD = bFCB;
            FCV_DFC = false;
            Function = 9;
            Address = address;
            GetBytesByStructureWithoutUserData();
            return bFCB;
        }

        public bool FormRequestDataClass1(bool bFCB, byte address)
        {
            PRM = true;
            FCB_ACD = !bFCB;
            FCV_DFC = true;
            Function = 10;
            Address = address;
            GetBytesByStructureWithoutUserData();
            return !bFCB;
        }

        public bool FormRequestDataClass2(bool bFCB, byte address)
        {
            PRM = true;
            FCB_ACD = !bFCB;
            FCV_DFC = true;
            Function = 11;
            Address = address;
            GetBytesByStructureWithoutUserData();
            return !bFCB;
        }
    }
}
