/*
 * Exposes HID feature, output-report and file read and write calls as instance methods, each
 * passing its arguments unchanged to the matching member of Static_HID and returning that bool
 * result. The device handle is a raw nint, and buffer lengths travel separately from the arrays.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Management;
using System.Runtime.CompilerServices;
using Microsoft.Win32.SafeHandles;

namespace CyveNex
{
    public class HID_WinAPI : Declare_Variables
    {
        public bool HIDD_Get_Feature(nint HidDeviceObject, [Out] byte[] ReportBuffer, int ReportBufferLength)
        {
            return Static_HID.HidD_GetFeature(HidDeviceObject, ReportBuffer, ReportBufferLength);
        }
     
        public bool HIDD_Set_Feature(nint HidDeviceObject,  byte[] ReportBuffer, int ReportBufferLength)
        {
            return Static_HID.HidD_SetFeature(HidDeviceObject, ReportBuffer, ReportBufferLength);
        }

        public bool HIDD_Set_OutputReport(nint HidDeviceObject, byte[] ReportBuffer, int ReportBufferLength)
        {
            return Static_HID.HidD_SetOutputReport(HidDeviceObject, ReportBuffer, ReportBufferLength);
        }

        /// <summary>
        /// The OVERLAPPED is passed by ref, so any update the callee makes lands in the caller's
        /// own structure.
        /// </summary>
        public bool Read_File(nint HidDeviceObject, [Out] byte[] buffer, int numberOfBytesToRead, out int numberOfBytesRead, ref OVERLAPPED flag)
        {
            return Static_HID.thReadFile(HidDeviceObject, buffer, numberOfBytesToRead, out numberOfBytesRead, ref flag);
        }

        /// <summary>
        /// Here the overlapped argument is a raw pointer rather than a ref OVERLAPPED as in
        /// Read_File.
        /// </summary>
        public bool Write_File(nint HidDeviceObject, byte[] lpBuffer, int nNumberOfBytesToWrite, out int lpNumberOfBytesWritten, nint lpOverlapped)
        {
            return Static_HID.WriteFile(HidDeviceObject, lpBuffer, nNumberOfBytesToWrite, out lpNumberOfBytesWritten, lpOverlapped);
        }
    }
}
