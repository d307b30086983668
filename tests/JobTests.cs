/*
 * Exercises job selection, start and wait, master-job registration per task, alarm reporting and
 * reset, and task and control-group settings. Each test depends on the order of its calls, because
 * a step changes state that a later step reads, such as servo power, the selected job or the
 * current task.
 */
using Xunit;

namespace MotoCom32CS.Tests
{
	public class JobTests : Controller
	{
		[Fact]
		public void RunAJob()
		{
			byte[] name = new byte[33];
			Assert.Equal(0, MotoCom32.BscSelectJob(h, ref Text("WELD")[0]));
			Assert.Equal(0, MotoCom32.BscIsJobName(h, ref name[0], 33));
			Assert.Equal("WELD", Str(name));
			// With a buffer size of 3, only "WE" comes back, which leaves room for the terminator.
			Assert.Equal(0, MotoCom32.BscIsJobName(h, ref name[0], 3));
			Assert.Equal("WE", Str(name));
			MotoCom32.BscServoOn(h);
			Assert.Equal(0, MotoCom32.BscStartJob(h));
			MotoCom32.BscGetStatus(h, out short d1, out short d2);
			// Masking with 8 checks only that bit of d1 after the job starts.
			Assert.Equal(8, d1 & 8);
			Assert.Equal(0, MotoCom32.BscJobWait(h, 10));
			// The first wait succeeds, and a second wait right after it is expected to fail.
			Assert.Equal(-1, MotoCom32.BscJobWait(h, 10));

			Assert.Equal(0, MotoCom32.BscSetMasterJob(h));
			MotoCom32.BscChangeTask(h, 3);
			MotoCom32.BscSelectJob(h, ref Text("PAINT")[0]);
			// WELD is registered as master under the first task and PAINT under task 3, so the
			// master listing returns them in that order and then ends with -1.
			Assert.Equal(0, MotoCom32.BscSetMasterJob(h));
			Assert.Equal(0, MotoCom32.BscFindFirstMaster(h, ref name[0], 33));
			Assert.Equal("WELD", Str(name));
			Assert.Equal(0, MotoCom32.BscFindNextMaster(h, ref name[0], 33));
			Assert.Equal("PAINT", Str(name));
			Assert.Equal(-1, MotoCom32.BscFindNextMaster(h, ref name[0], 33));
		}

		[Fact]
		public void ErrorsAndAlarms()
		{
			byte[] text = new byte[33];
			MotoCom32.BscSelectJob(h, ref Text("WELD")[0]);
			// Servo power is never turned on in this test, so the start is expected to fail and
			// raise alarm 1, "SERVO OFF".
			Assert.Equal(-1, MotoCom32.BscStartJob(h));
			Assert.Equal(1, MotoCom32.BscIsAlarm(h));
			Assert.Equal(1, MotoCom32.BscIsErrorCode(h));
			Assert.Equal(0, MotoCom32.BscGetFirstAlarmS(h, out short code, ref text[0]));
			Assert.Equal(1, code);
			Assert.Equal("SERVO OFF", Str(text));
			Assert.Equal(-1, MotoCom32.BscGetNextAlarm(h, out code));
			Assert.Equal(0, MotoCom32.BscReset(h));
			Assert.Equal(0, MotoCom32.BscIsAlarm(h));
			Assert.Equal(0, MotoCom32.BscIsError(h));
		}

		[Fact]
		public void TasksAndControlGroups()
		{
			Assert.Equal(0, MotoCom32.BscChangeTask(h, 2));
			Assert.Equal(2, MotoCom32.BscIsTaskInf(h));
			// Task 2 is accepted and task 16 is rejected.
			Assert.Equal(-1, MotoCom32.BscChangeTask(h, 16));
			Assert.Equal(0, MotoCom32.BscSetCtrlGroupDx(h, 40000, 5));
			Assert.Equal(0, MotoCom32.BscIsCtrlGroupDx(h, out int rob, out int stat));
			Assert.Equal(40000, rob);
			Assert.Equal(5, stat);
			Assert.Equal(0, MotoCom32.BscGetCtrlGroupDx(h, out rob, out stat, out short task));
			// The task returned is 2, the value set at the start of this test.
			Assert.Equal((40000, 5, 2), (rob, stat, task));
		}
	}
}
