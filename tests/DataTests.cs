/*
 * Round-trips variables, I/O points and data-exchange positions through MotoCom32 calls on the
 * inherited h. Each call's return code is asserted as well as the data: 0 where the test expects
 * success and -1 where it expects a rejection.
 */
using Xunit;

namespace MotoCom32CS.Tests
{
	public class DataTests : Controller
	{
		[Fact]
		public void Variables()
		{
			// back holds 24 doubles, enough for the later two-record read of 12 values each.
			double[] one = { 42 }, pos = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, back = new double[24];
			Assert.Equal(0, MotoCom32.BscPutVarData(h, 1, 5, out one[0]));
			Assert.Equal(0, MotoCom32.BscGetVarData(h, 1, 5, out back[0]));
			Assert.Equal(42, back[0]);
			Assert.Equal(0, MotoCom32.BscPutVarData(h, 4, 5, out pos[0]));
			Assert.Equal(0, MotoCom32.BscGetVarData(h, 4, 5, out back[0]));
			// back is 24 long, so only the first 12 slots are compared with pos.
			Assert.Equal(pos, back[..12]);
			byte[] text = new byte[33];
			Assert.Equal(0, MotoCom32.BscPutVarDataEx(h, 5, 1, out pos[0], ref Text("TOOL TIP")[0], 6));
			Assert.Equal(0, MotoCom32.BscGetVarDataEx(h, 5, 1, out back[0], ref text[0], out short axes));
			// The name and axis count read back must equal the "TOOL TIP" and 6 written just
			// above.
			Assert.Equal(("TOOL TIP", 6), (Str(text), axes));
			double[] two = new double[24];
			// Marks the first value of the second 12-value record, so the comparison below fails
			// if only one record round-trips.
			two[12] = 7;
			Assert.Equal(0, MotoCom32.BscHostPutVarDataM(h, 6, 98, 2, out two[0]));
			Assert.Equal(0, MotoCom32.BscHostGetVarDataM(h, 6, 98, 2, out back[0]));
			Assert.Equal(two, back);
			// Index 98 with a count of 2 succeeds, while 99 with a count of 2 is expected to fail.
			Assert.Equal(-1, MotoCom32.BscHostGetVarDataM(h, 6, 99, 2, out back[0]));
			Assert.Equal(-1, MotoCom32.BscPutVarData(h, 1, 100, out one[0]));
		}

		[Fact]
		public void InputsAndOutputs()
		{
			short[] stat = { 1, 0, 1 }, back = new short[3];
			Assert.Equal(0, MotoCom32.BscWriteIO(h, 1000, 3, out stat[0]));
			Assert.Equal(0, MotoCom32.BscReadIO(h, 1000, 3, out back[0]));
			Assert.Equal(stat, back);
			// Writes from stat[1], so the two points get 0 and 1, which the slice comparison below
			// checks.
			Assert.Equal(0, MotoCom32.BscWriteIO2(h, 40000, 2, out stat[1]));
			Assert.Equal(0, MotoCom32.BscReadIO2(h, 40000, 2, out back[0]));
			Assert.Equal(stat[1..], back[..2]);
			Assert.Equal(-1, MotoCom32.BscReadIO2(h, 65535, 2, out back[0]));
		}

		[Fact]
		public void DataExchange()
		{
			double[] p = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, back = new double[12];
			// Reading before any put is expected to fail, so the order of put, load-save and get
			// matters here.
			Assert.Equal(-1, MotoCom32.BscDCIGetPos(h, out short type, out short rconf, out back[0]));
			Assert.Equal(0, MotoCom32.BscDCIPutPos(h, 1, 3, out p[0]));
			Assert.Equal(0, MotoCom32.BscDCILoadSaveOnce(h));
			// The load-save succeeds once; an immediate second call is expected to return -1.
			Assert.Equal(-1, MotoCom32.BscDCILoadSaveOnce(h));
			Assert.Equal(0, MotoCom32.BscDCIGetPos(h, out type, out rconf, out back[0]));
			Assert.Equal((1, 3), (type, rconf));
			Assert.Equal(p, back);
		}
	}
}
