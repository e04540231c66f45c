using System;
using System.Text;
using System.Runtime.InteropServices;


using DWORD = System.UInt32;
using WCHAR = System.UInt16;
using USHORT = System.Int16;      // required
using UCHAR = System.Byte;
using BOOL = System.Boolean;       // BOOL should be 32-bit - BOOLEAN is 8-bit, just in case it's used
using UINT = System.UInt32;


namespace Melrevio.Gate.DeviceConnection.PhysicalPort.USB
{
    /// <summary>
    /// P/Invoke declarations for ftd2xx.dll; the library must be on the DLL search path at run time
    /// or the first call throws DllNotFoundException.
    /// </summary>
    internal static class FTD2XX
    {

        // flags for FT_OpenEx
        public const uint FT_OPEN_BY_SERIAL_NUMBER = 0x00000001;
        /// <summary>
        /// Open-by flags pick how the first FT_OpenEx argument is read; they are single bits, so
        /// exactly one should be passed.
        /// </summary>
        public const uint FT_OPEN_BY_DESCRIPTION = 0x00000002;
        public const uint FT_OPEN_BY_LOCATION = 0x00000004;

        // flags for FT_ListDevices
        public const uint FT_LIST_BY_INDEX = 0x40000000;
        public const uint FT_LIST_NUMBER_ONLY = 0x80000000;

        #region Windows API functions - do not call directly

        /// <summary>
        /// The string overload marshals the name as ANSI by default, which matches the
        /// narrow-character name this export expects.
        /// </summary>
        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern IntPtr FT_W32_CreateFile(
                             string lpszName,
                             uint dwAccess,
                             uint dwShareMode,
                             IntPtr lpSecurityAttributes,    // optional security attributes
                             uint dwCreate,                  // creation disposition
                             uint dwAttrsAndFlags,           // file attributes
                             IntPtr hTemplate               // template file handle								   
        );

        /// <summary>
        /// The byte[] overload lets the caller pass a zero-terminated byte buffer, such as a serial
        /// number read from FT_ListDevices, without going through string marshalling.
        /// </summary>
        [DllImport("ftd2xx.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FT_W32_CreateFile(
                             byte[] lpszName,
                             uint dwAccess,
                             uint dwShareMode,
                             IntPtr lpSecurityAttributes,    // optional security attributes
                             uint dwCreate,                  // creation disposition
                             uint dwAttrsAndFlags,           // file attributes
                             IntPtr hTemplate               // template file handle								   
        );

        /// <summary>
        /// Returns false on failure; with SetLastError set, Marshal.GetLastWin32Error gives the
        /// cause, so read it before any other P/Invoke call overwrites it.
        /// </summary>
        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern Boolean FT_W32_CloseHandle(
                             IntPtr ftHandle        // handle to open device
        );

        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern Boolean FT_W32_PurgeComm(
                             IntPtr ftHandle,       // handle to open device
                             uint dwFlags
        );

        /// <summary>
        /// The COMSTAT struct is passed by ref and filled in, so its managed layout must match the
        /// native one field for field.
        /// </summary>
        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern Boolean FT_W32_ClearCommError(
                             IntPtr ftHandle,
                             out uint lpdwErrors,
                             ref Win32.COMSTAT lpftComstat
        );

        /// <summary>
        /// Overlapped I/O is not supported here, so pass IntPtr.Zero and the call blocks until the
        /// comm timeouts expire; lpdwBytesReturned may be less than dwBytesToRead on a timeout.
        /// </summary>
        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern Boolean FT_W32_ReadFile(
                             IntPtr ftHandle,       // handle to device
                             byte[] lpBuffer,                // data buffer
                             int dwBytesToRead,              // number of bytes to read
                             ref int lpdwBytesReturned,      // number of bytes returned
                             IntPtr lpOverlapped             // overlapped structure - not supported
        );

        /// <summary>
        /// Bytes written can be fewer than requested; compare lpdwBytesWritten with dwBytesToWrite
        /// rather than trusting the boolean alone.
        /// </summary>
        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern Boolean FT_W32_WriteFile(
                             IntPtr ftHandle,       // handle to device
                             byte[] lpBuffer,                //data buffer
                             int dwBytesToWrite,             // number of bytes to send
                             ref int lpdwBytesWritten,       // number of bytes actually sent
                             IntPtr lpOverlapped             // overlapped structure - not supported
        );

        /// <summary>
        /// Read the current DCB and modify it before SetCommState, so that fields this code does
        /// not touch keep their device values.
        /// </summary>
        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern Boolean FT_W32_GetCommState(
                             IntPtr ftHandle,       // handle to open file
                         ref   Win32.Dcb lpftDcb
        );

        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern Boolean FT_W32_SetCommState(
                             IntPtr ftHandle,       // handle to open file
                             ref   Win32.Dcb lpftDcb
        );

        /// <summary>
        /// These timeouts decide how long FT_W32_ReadFile blocks, because the reads are never
        /// overlapped.
        /// </summary>
        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern Boolean FT_W32_SetCommTimeouts(
                             IntPtr ftHandle,       // handle to open file
                             ref   Win32.COMMTIMEOUTS lpftTimeouts
        );

        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern Boolean FT_W32_GetCommTimeouts(
                             IntPtr ftHandle,       // handle to open file
                             ref   Win32.COMMTIMEOUTS lpftTimeouts
        );

        #endregion

        #region FTD2XX functions

        /// <summary>
        /// With FT_LIST_NUMBER_ONLY the device count is written through pvArg1; with
        /// FT_LIST_BY_INDEX, pvArg1 is the index and the StringBuilder must have enough capacity
        /// for the returned text.
        /// </summary>
        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern FT_STATUS FT_ListDevices(
                             Int32 pvArg1,
                             [MarshalAs(UnmanagedType.LPStr)] StringBuilder str,
                             DWORD dwFlags
        );

        /// <summary>
        /// The ref overload gives a writable pvArg1, for example the device count, alongside a byte
        /// buffer for the text.
        /// </summary>
        [DllImport("ftd2xx.dll", SetLastError = true)]
        public static extern FT_STATUS FT_ListDevices(
                             ref Int32 pvArg1,
                             byte[] pvArg2,
                             DWORD dwFlags
        );


        #endregion

        /// <summary>
        /// The sequential layout must follow the native EEPROM structure exactly; adding, removing
        /// or reordering a field shifts every later offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct FT_PROGRAM_DATA
        {
            public DWORD Signature1;
            public DWORD Signature2;
            /// <summary>
            /// Structure version field; the Rev4, Rev5 and Rev6 blocks below are laid out after it
            /// in order, so the struct size covers all of them.
            /// </summary>
            public DWORD Version;           // EEPROM structure version     		
            /// <summary>
            /// USHORT is aliased to Int16, so values above 0x7FFF read back negative; the width is
            /// what counts for the layout.
            /// </summary>
            readonly USHORT VendorId;
            readonly USHORT ProductId;
            /// <summary>
            /// ByValTStr with a byte[] field means these sizes fix the bytes reserved inline: 32,
            /// 16, 64 and 16.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public byte[] Manufacturer;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public byte[] ManufacturerId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public byte[] Description;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public byte[] SerialNumber;
            readonly USHORT MaxPower;
            readonly USHORT PnP;
            readonly USHORT SelfPowered;
            readonly USHORT RemoteWakeup;

            //
            // Rev4 extensions
            // 
            readonly UCHAR Rev4;                      // Non-zero if Rev4 chip, zero otherwise       
            readonly UCHAR IsoIn;                     // Non-zero if in endpoint is isochronous       
            readonly UCHAR IsoOut;                    // Non-zero if out endpoint is isochronous      
            readonly UCHAR PullDownEnable;            // Non-zero if pull down enabled                
            readonly UCHAR SerNumEnable;              // Non-zero if serial number to be used         
            readonly UCHAR USBVersionEnable;          // Non-zero if chip uses USBVersion             
            /// <summary>
            /// BCD-coded value, so 0x0200 stands for 2.00 and not for decimal 512.
            /// </summary>
            readonly USHORT USBVersion;               // BCD (0x0200 => USB2)                         

            //
            // Rev 5 (FT2232) extensions
            //
            readonly UCHAR Rev5;                      // Non-zero if Rev5 chip, zero otherwise        
            readonly UCHAR IsoInA;					 // Non-zero if in endpoint is isochronous       
            readonly UCHAR IsoInB;					 // Non-zero if in endpoint is isochronous       
            readonly UCHAR IsoOutA;					 // Non-zero if out endpoint is isochronous      
            readonly UCHAR IsoOutB;					 // Non-zero if out endpoint is isochronous      
            readonly UCHAR PullDownEnable5;			// Non-zero if pull down enabled                
            readonly UCHAR SerNumEnable5;				// Non-zero if serial number to be used         
            readonly UCHAR USBVersionEnable5;			// Non-zero if chip uses USBVersion             
            readonly USHORT USBVersion5;				// BCD (0x0200 => USB2)                         
            readonly UCHAR AIsHighCurrent;            // Non-zero if interface is high current        
            readonly UCHAR BIsHighCurrent;            // Non-zero if interface is high current        
            readonly UCHAR IFAIsFifo;                 // Non-zero if interface is 245 FIFO            
            readonly UCHAR IFAIsFifoTar;              // Non-zero if interface is 245 FIFO CPU target 
            readonly UCHAR IFAIsFastSer;              // Non-zero if interface is Fast serial         
            readonly UCHAR AIsVCP;                    // Non-zero if interface is to use VCP drivers  
            readonly UCHAR IFBIsFifo;                 // Non-zero if interface is 245 FIFO            
            readonly UCHAR IFBIsFifoTar;              // Non-zero if interface is 245 FIFO CPU target 
            readonly UCHAR IFBIsFastSer;              // Non-zero if interface is Fast serial         
            readonly UCHAR BIsVCP;                    // Non-zero if interface is to use VCP drivers  

            //
            // Rev 6 (FT232R) extensions
            //
            readonly UCHAR UseExtOsc;                 // Non-zero if using external oscillator        
            readonly UCHAR HighDriveIOs;              // Non-zero if using high drive IOs             
            readonly UCHAR EndpointSize;              // Endpoint size                                
            readonly UCHAR PullDownEnableR;           // Non-zero if pull down enabled                
            readonly UCHAR SerNumEnableR;             // Non-zero if serial number to be used         
            readonly UCHAR InvertTXD;                 // Non-zero if invert TXD                       
            readonly UCHAR InvertRXD;                 // Non-zero if invert RXD                       
            readonly UCHAR InvertRTS;                 // Non-zero if invert RTS                       
            readonly UCHAR InvertCTS;                 // Non-zero if invert CTS                       
            readonly UCHAR InvertDTR;                 // Non-zero if invert DTR                       
            readonly UCHAR InvertDSR;                 // Non-zero if invert DSR                       
            readonly UCHAR InvertDCD;                 // Non-zero if invert DCD                       
            readonly UCHAR InvertRI;                  // Non-zero if invert RI                        
            readonly UCHAR Cbus0;                     // Cbus Mux control                             
            readonly UCHAR Cbus1;                     // Cbus Mux control                             
            readonly UCHAR Cbus2;                     // Cbus Mux control                             
            readonly UCHAR Cbus3;                     // Cbus Mux control                             
            readonly UCHAR Cbus4;                     // Cbus Mux control                             
            readonly UCHAR RIsVCP;                    // Non-zero if using VCP drivers                

        }; // FT_PROGRAM_DATA, *PFT_PROGRAM_DATA;


        // Device status return type for FTD2XX

        public enum FT_STATUS
        {
            /// <summary>
            /// FT_OK is 0 and the remaining codes follow in order, so their numeric values depend
            /// on this order; do not insert or reorder members.
            /// </summary>
            FT_OK = 0,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER,
            FT_INVALID_BAUD_RATE,
            FT_DEVICE_NOT_OPENED_FOR_ERASE,
            FT_DEVICE_NOT_OPENED_FOR_WRITE,
            FT_FAILED_TO_WRITE_DEVICE,
            FT_EEPROM_READ_FAILED,
            FT_EEPROM_WRITE_FAILED,
            FT_EEPROM_ERASE_FAILED,
            FT_EEPROM_NOT_PRESENT,
            FT_EEPROM_NOT_PROGRAMMED,
            FT_INVALID_ARGS,
            FT_OTHER_ERROR
        };

    }
}
