/*
 * Runs one fixed sequence from Main. The short returned by BscOpen is passed to every later call.
 * Each return value is printed as is, and nothing stops the sequence when a call fails, so later
 * lines still run on a handle that may not be connected.
 */
using System;
using System.Text;

namespace MotoCom32CS.Example
{
	/// <summary>
	/// Opens a handle, connects over Ethernet, moves the robot and reads back its position and a
	/// variable, then disconnects and closes, printing each result.
	/// </summary>
	class Program
	{
		/// <summary>
		/// Appends a NUL before ASCII encoding, so a buffer passed by its first element ends where
		/// the string ends; "." becomes two bytes.
		/// </summary>
		static byte[] Text(string s) => Encoding.ASCII.GetBytes(s + "\0");

		static void Main()
		{
			short h = MotoCom32.BscOpen(ref Text(".")[0], (short)MotoCom32.PACKET.ETHERNET);
			Console.WriteLine("BscOpen: " + h);
			Console.WriteLine("BscSetEther: " + MotoCom32.BscSetEther(h, ref Text("127.0.0.1")[0], 0, IntPtr.Zero));
			Console.WriteLine("BscConnect: " + MotoCom32.BscConnect(h));
			Console.WriteLine("BscServoOn: " + MotoCom32.BscServoOn(h));
			Console.WriteLine("BscMDSP: " + MotoCom32.BscMDSP(h, ref Text("Hello from C#")[0]));
			// p is the target BscMovj receives through its first element. at is another 12 slots
			// that BscIsLoc fills, and string.Join prints all of them.
			double[] p = { 100, 0, 50, 0, 90, 0, 0, 0, 0, 0, 0, 0 }, at = new double[12];
			Console.WriteLine("BscMovj: " + MotoCom32.BscMovj(h, 10, ref Text("BASE")[0], 0, 0, out p[0]));
			Console.WriteLine("BscIsLoc: " + MotoCom32.BscIsLoc(h, 1, out short rconf, out at[0]) + ", at " + string.Join(" ", at));
			double[] put = { 42 }, got = new double[1];
			Console.WriteLine("BscPutVarData: " + MotoCom32.BscPutVarData(h, 1, 0, out put[0]));
			Console.WriteLine("BscGetVarData: " + MotoCom32.BscGetVarData(h, 1, 0, out got[0]) + ", I000 = " + got[0]);
			Console.WriteLine("BscDisConnect: " + MotoCom32.BscDisConnect(h));
			Console.WriteLine("BscClose: " + MotoCom32.BscClose(h));
		}
	}
}
