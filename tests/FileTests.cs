/*
 * Gives each test instance its own temporary directory, hands it to the Controller base
 * constructor and removes it on dispose. The tests write host files there, move them with download
 * and upload calls, and check free space, listings, job operations and raw line traffic.
 */
using System.IO;
using Xunit;

namespace MotoCom32CS.Tests
{
	public class FileTests : Controller
	{
		readonly string dir;

		/// <summary>
		/// The directory is created once and forwarded, so the base constructor and the field
		/// receive the same path.
		/// </summary>
		public FileTests() : this(Directory.CreateTempSubdirectory("motocom").FullName) { }

		FileTests(string dir) : base(dir)
		{
			this.dir = dir;
		}

		public override void Dispose()
		{
			base.Dispose();
			// The true argument deletes the directory together with any files the test left in it.
			Directory.Delete(dir, true);
		}

		[Fact]
		public void Files()
		{
			byte[] bytes = { 1, 2, 0, 3 }, name = new byte[33];
			File.WriteAllBytes(Path.Combine(dir, "A.JBI"), bytes);
			// The free size is read before the download, so the check below can expect a drop of
			// exactly 4, the length of bytes.
			MotoCom32.BscDiskFreeSizeGet(h, 0, out int free);
			Assert.Equal(0, MotoCom32.BscDownLoad(h, ref Text("A.JBI")[0]));
			Assert.Equal(0, MotoCom32.BscFindFirst(h, ref name[0], 33));
			Assert.Equal("A.JBI", Str(name));
			Assert.Equal(-1, MotoCom32.BscFindNext(h, ref name[0], 33));
			MotoCom32.BscDiskFreeSizeGet(h, 0, out int left);
			Assert.Equal(free - 4, left);
			// The host copy is removed, so the read below proves the upload recreated it with the
			// same four bytes.
			File.Delete(Path.Combine(dir, "A.JBI"));
			Assert.Equal(0, MotoCom32.BscUpLoad(h, ref Text("A.JBI")[0]));
			Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "A.JBI")));
			Assert.Equal(-1, MotoCom32.BscDownLoadEx(h, ref Text("A.JBI")[0], ref Text(dir)[0], false));
			Assert.Equal(-1, MotoCom32.BscUpLoadEx(h, ref Text("A.JBI")[0], ref Text(dir)[0], false));
			// After the two rejected Ex calls, the test expects error code 4.
			Assert.Equal(4, MotoCom32.BscIsErrorCode(h));
		}

		[Fact]
		public void JobFiles()
		{
			// Converting job A fails while no such job has been downloaded.
			Assert.Equal(-1, MotoCom32.BscConvertJobP2R(h, ref Text("A")[0], ref Text("BASE")[0]));
			File.WriteAllText(Path.Combine(dir, "A.JBI"), "/JOB");
			MotoCom32.BscDownLoad(h, ref Text("A.JBI")[0]);
			Assert.Equal(0, MotoCom32.BscConvertJobP2R(h, ref Text("A")[0], ref Text("BASE")[0]));
			MotoCom32.BscSelectJob(h, ref Text("A")[0]);
			Assert.Equal(0, MotoCom32.BscDeleteJob(h));
			// Once the selected job is deleted, the listing is expected to be empty.
			Assert.Equal(-1, MotoCom32.BscFindFirst(h, ref (new byte[33])[0], 33));
		}

		[Fact]
		public void RawLine()
		{
			byte[] sent = Text("HELLO"), back = new byte[8];
			// Sends 5 bytes, which leaves out the NUL added by Text, so the byte count and the
			// length read back are both 5.
			Assert.Equal(0, MotoCom32.BscPuts(h, ref sent[0], 5));
			Assert.Equal(5, MotoCom32.BscInBytes(h));
			Assert.Equal(0, MotoCom32.BscGets(h, ref back[0], 8, out short n));
			Assert.Equal("HELLO", Str(back));
			Assert.Equal(5, n);
			back = new byte[8];
			// Expects a return of 4 and a reply that joins the two 2-character arguments, "HD" and
			// "DT".
			Assert.Equal(4, MotoCom32.BscStatus(h, ref Text("HD")[0], ref Text("DT")[0], 8, ref back[0]));
			Assert.Equal("HDDT", Str(back));
		}
	}
}
