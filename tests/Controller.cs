using System;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MotoCom32CS.Tests
{
	/// <summary>
	/// Each test gets a handle of its own, opened on path, set to Ethernet and connected, and
	/// closed after it.
	/// </summary>
	public class Controller : IDisposable
	{
		protected readonly short h;

		protected Controller(string path = ".")
		{
			h = MotoCom32.BscOpen(ref Text(path)[0], (short)MotoCom32.PACKET.ETHERNET);
			Assert.Equal(0, MotoCom32.BscSetEther(h, ref Text("127.0.0.1")[0], 0, IntPtr.Zero));
			Assert.Equal(0, MotoCom32.BscConnect(h));
		}

		public virtual void Dispose()
		{
			MotoCom32.BscClose(h);
		}

		/// <summary>Zero-terminated text for a ref byte parameter.</summary>
		protected static byte[] Text(string s)
		{
			return Encoding.ASCII.GetBytes(s + "\0");
		}

		/// <summary>The text in b up to its zero byte.</summary>
		protected static string Str(byte[] b)
		{
			return Encoding.ASCII.GetString(b, 0, Array.IndexOf(b, (byte)0));
		}
	}
}
