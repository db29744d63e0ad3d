/*
 * Lists the serial port names the operating system reports.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace GALMEZA.Utilities.Utilities.Uart
{
    public static class SerialPortUtilities
    {
        public static List<string> GetComPorts()
        {
            // ToList returns a new list, so callers may modify it.
            return SerialPort.GetPortNames().ToList();
        }
    }
}
