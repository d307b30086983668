/*
 * Moves the axes and reads positions back, and stores and reads user frames. frame is rebuilt for
 * every test instance and passed by its first byte to each motion call.
 */
using Xunit;

namespace MotoCom32CS.Tests
{
	public class MotionTests : Controller
	{
		readonly byte[] frame = Text("BASE");

		[Fact]
		public void MoveAndReadThePosition()
		{
			double[] p = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
			double[] at = new double[12];
			// Moving before servo-on is expected to fail.
			Assert.Equal(-1, MotoCom32.BscMovj(h, 10, ref frame[0], 0, 0, out p[0]));
			MotoCom32.BscServoOn(h);
			Assert.Equal(0, MotoCom32.BscMovj(h, 10, ref frame[0], 4, 1, out p[0]));
			Assert.Equal(0, MotoCom32.BscIsLoc(h, 1, out short rconf, out at[0]));
			Assert.Equal(p, at);
			// The 4 passed to BscMovj comes back as rconf.
			Assert.Equal(4, rconf);
			Assert.Equal(0, MotoCom32.BscImov(h, ref Text("V")[0], 10, ref frame[0], 1, out p[0]));
			MotoCom32.BscGetPulsePos(h, out at[0]);
			// After the incremental move by p, the last value is 12 plus 12, which gives 24.
			Assert.Equal(24, at[11]);
			double[] two = { -1, -2 };
			Assert.Equal(0, MotoCom32.BscMovEx(h, ref Text("J")[0], ref Text("V")[0], 10, ref frame[0], 40000, 2, out two[0], 2));
			MotoCom32.BscIsLoc(h, 1, out rconf, out at[0]);
			// Only the first two axes are replaced by -1 and -2; the third stays at 6 from the
			// incremental move.
			Assert.Equal(new double[] { -1, -2, 6 }, at[..3]);
			Assert.Equal(0, MotoCom32.BscGetCartPos(h, ref frame[0], 0, out int whole, out short tool, out at[0]));
			// The control group 40000 and tool 2 passed to BscMovEx are the values read back here.
			Assert.Equal((40000, 2), (whole, tool));
		}

		[Fact]
		public void UserFrames()
		{
			double[] p = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
			double[] back = new double[12];
			Assert.Equal(0, MotoCom32.BscPutUFrame(h, ref Text("UF1")[0], out p[0]));
			Assert.Equal(0, MotoCom32.BscGetUFrame(h, ref Text("UF1")[0], out back[0]));
			Assert.Equal(p, back);
			Assert.Equal(-1, MotoCom32.BscGetUFrame(h, ref Text("UF2")[0], out back[0]));
			// Reading UF2, which was never stored, fails and leaves error code 3.
			Assert.Equal(3, MotoCom32.BscIsErrorCode(h));
		}
	}
}
