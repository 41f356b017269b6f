using System;
using System.Text;

namespace PicoBlogger
{
    public class InputModeHandler
    {
        /// <summary>
        /// Message for setting different input mode
        /// </summary>
        private const uint EM_SETINPUTMODE = 0x00DE;

        /// <summary>
        /// Both functions take and return window handles as plain ints.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("coredll.dll")]
        private static extern int SendMessage(int hWnd, uint wMsg, uint wParam, uint lParam);
        [System.Runtime.InteropServices.DllImport("coredll.dll")]
        private static extern int GetFocus();

        /// <summary>
        /// Set input mode function
        /// </summary>
        /// <param name="inputMode">The different input modes. Default is 0 and Stylus mode is 4</param>
        /// <returns></returns>
        public static int SetInputMode(uint inputMode)
        {
            // The message goes to whichever window holds keyboard focus on this thread, so the
            // target text box must be focused before calling.
            int hWnd = GetFocus();
            // The mode travels in lParam, and wParam stays 0.
            return SendMessage(hWnd, EM_SETINPUTMODE, 0, inputMode);
        }

        // API that gets the device ID
        [System.Runtime.InteropServices.DllImport("coredll.dll", SetLastError = true)]
        private static extern bool KernelIoControl(int IoControlCode, IntPtr InputBuffer, int InputBufferSize,
        byte[] OutputBuffer, int OutputBufferSize, ref int BytesReturned);

        /// <summary>
        /// These parts build the control code; with a function number of 21 the value is (0x101
        /// &lt;&lt; 16) | (0 &lt;&lt; 14) | (21 &lt;&lt; 2) | 0 = 0x01010054.
        /// </summary>
        private static int FILE_DEVICE_HAL = 0x00000101;
        private static int FILE_ANY_ACCESS = 0;
        private static int METHOD_BUFFERED = 0;

        // Declaring the IOCTL code
        private static int IOCTL_HAL_GET_DEVICEID =
         ((FILE_DEVICE_HAL) << 16) | (FILE_ANY_ACCESS << 14) | ((21) << 2) | (METHOD_BUFFERED);

        // function that returns device ID (GUID) for the current device
        public static string GetDeviceID()
        {
            // Read properties
            byte[] pDeviceID = new byte[256];
            // The kernel gets the real buffer length, so it can write at most 256 bytes.
            int OutputBufferSize = pDeviceID.Length;
            // This is passed by reference and is filled with the byte count the call wrote.
            int BytesReturned = 0;

            // Call the KernelIoControl using the famous IOCTL code
            bool bRetVal = KernelIoControl(IOCTL_HAL_GET_DEVICEID, IntPtr.Zero, 0,
            pDeviceID, OutputBufferSize, ref BytesReturned);

            // checks whether the ID is read
            if (bRetVal == false)
            {
                // Callers must handle null, which means the identifier could not be read.
                return null;
            }
            else
            {
                // Offset of the ID within the output bytes
                int st = BitConverter.ToInt32(pDeviceID, 4);

                int pID = BitConverter.ToInt32(pDeviceID, 12);
                int ppreset = BitConverter.ToInt32(pDeviceID, 16);

                // It will hold the GUID in hexa
                StringBuilder sb = new StringBuilder();

                // First part of the GUID, a DWORD
                sb.Append(string.Format(@"{0:X8}-", BitConverter.ToInt32(pDeviceID, st)));
                // Next part of the GUID, 3 WORD
                sb.Append(string.Format(@"{0:X4}-{1:X4}-{2:X4}-", BitConverter.ToInt16(pDeviceID, st + 4),
                    BitConverter.ToInt16(pDeviceID, st + 6), BitConverter.ToInt16(pDeviceID, st + 8)));
                // Last part of the GUID, the platform ID bytes
                for (int i = 0; i < ppreset; i++)
                {
                    sb.Append(string.Format(@"{0:X2}", pDeviceID[pID + i]));
                }

                return sb.ToString();
            }
        }
    }
}
