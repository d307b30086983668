/*
 * Checks opening and closing extra handles beside the inherited h, the order needed to reach a
 * connection, and the status flags that servo, hold, mode and cycle calls set.
 */
using System;
using Xunit;

namespace MotoCom32CS.Tests
{
	public class LineTests : Controller
	{
		[Fact]
		public void OpenAndClose()
		{
			byte[] path = Text(".");
			short other = MotoCom32.BscOpen(ref path[0], (short)MotoCom32.PACKET.COM);
			Assert.NotEqual(h, other);
			Assert.Equal(0, MotoCom32.BscClose(other));
			// Closing a handle that is already closed is expected to fail.
			Assert.Equal(-1, MotoCom32.BscClose(other));
			// Packet type 5 is rejected, and so is handle 7 below.
			Assert.Equal(-1, MotoCom32.BscOpen(ref path[0], 5));
			Assert.Equal(-1, MotoCom32.BscServoOn(7));
		}

		[Fact]
		public void LineAndConnection()
		{
			short other = MotoCom32.BscOpen(ref Text(".")[0], (short)MotoCom32.PACKET.ETHERNET);
			// Connecting before an Ethernet address is set fails, and a non-numeric host name is
			// also rejected.
			Assert.Equal(-1, MotoCom32.BscConnect(other));
			Assert.Equal(-1, MotoCom32.BscSetEther(other, ref Text("robot")[0], 0, IntPtr.Zero));
			Assert.Equal(0, MotoCom32.BscSetEther(other, ref Text("127.0.0.1")[0], 0, IntPtr.Zero));
			Assert.Equal(0, MotoCom32.BscConnect(other));
			Assert.Equal(1, MotoCom32.BscIsRemoteMode(other));
			Assert.Equal(0, MotoCom32.BscDisConnect(other));
			Assert.Equal(0, MotoCom32.BscIsRemoteMode(other));
			// After disconnecting, servo-on on this handle is expected to fail.
			Assert.Equal(-1, MotoCom32.BscServoOn(other));
			MotoCom32.BscClose(other);
		}

		[Fact]
		public void StatusAndOperation()
		{
			Assert.Equal(0, MotoCom32.BscServoOn(h));
			Assert.Equal(0, MotoCom32.BscHoldOn(h));
			Assert.Equal(0, MotoCom32.BscSelectMode(h, 2));
			Assert.Equal(-1, MotoCom32.BscSelectMode(h, 3));
			Assert.Equal(0, MotoCom32.BscSelLoopCycle(h));
			Assert.Equal(1, MotoCom32.BscIsServo(h));
			Assert.Equal(1, MotoCom32.BscIsHold(h));
			Assert.Equal(1, MotoCom32.BscIsPlayMode(h));
			Assert.Equal(2, MotoCom32.BscIsCycle(h));
			Assert.Equal(0, MotoCom32.BscGetStatus(h, out short d1, out short d2));
			// The low three bits of d1 reflect the servo, hold and play-mode settings made above,
			// and d2 is the cycle value 2.
			Assert.Equal(0b111, d1);
			Assert.Equal(2, d2);
		}
	}
}
