/*
 * Sends SCPI text commands to a PC5180 device over USB through a native library. The constructor
 * opens the device and keeps its handle in usbID. executeScpiCommand uses that handle to send a
 * command and return the reply, and Close releases it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PC5180Lib
{
    public class PC5180Connector
    {
        int usbID;
        [DllImport("usb5100.dll", EntryPoint = "openUSB5100")]
        private static extern int openUSB5100();

        [DllImport("usb5100.dll", EntryPoint = "closeUSB5100")]
        private static extern int closeUSB5100(int usb5100ID);

        [DllImport("usb5100.dll", EntryPoint = "scpiCommand")]
        private static extern int scpiCommand(int usb5100ID, [MarshalAs(UnmanagedType.LPStr)] string cmd, StringBuilder result, int len);
        public PC5180Connector()
        {
            // An open call returning zero means no device was found, so construction throws
            // instead of leaving an unusable object.
            if ((usbID = openUSB5100()) == 0)
            {
                throw new ApplicationException("Unable to find PC5180 on USB");
            }
        }
        public void Close()
        {
            // Exceptions from the native close are swallowed, so Close does not throw.
            try
            { closeUSB5100(usbID); }
            catch (Exception) { }
        }
        public string executeScpiCommand(string cmd)
        {
            StringBuilder scpiResult = new StringBuilder(80);

            // A handle of zero or below skips the native call, and the method returns "Not
            // Connected".
            if (usbID > 0)
            {
                // The native call writes the reply into scpiResult; the length passed is the
                // capacity plus one, which is 81 here.
                scpiCommand(usbID, cmd, scpiResult, scpiResult.Capacity + 1);
            }
            else
                scpiResult.Append("Not Connected");

            return scpiResult.ToString();
        }
    }
}
