/*
 * Stand-in for TeraTerm as avrdude-GUI starts it (/C=<n> <options> /baud=<b>): opens serial port n
 * (COMn; here the n-th port of the machine, /dev/ttyS<n>) at that baud, echoes what arrives and
 * runs until it is killed.
 */
using System;
using System.IO.Ports;
using System.Threading;

class Program
{
	static void Main(string[] args)
	{
		string port = null;
		int baud = 9600;
		foreach (string a in args)
		{
			if (a.StartsWith("/C=")) port = "/dev/ttyS" + a.Substring(3);
			if (a.StartsWith("/baud=") && a.Length > 6) baud = int.Parse(a.Substring(6));
		}
		try
		{
			var serial = new SerialPort(port, baud);
			serial.Open();
			serial.DataReceived += (s, e) => Console.Write(serial.ReadExisting());
			Console.WriteLine("TeraTerm: {0} at {1} baud", port, baud);
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("TeraTerm: {0} can't be opened: {1}", port, e.Message);
		}
		Thread.Sleep(Timeout.Infinite);
	}
}
