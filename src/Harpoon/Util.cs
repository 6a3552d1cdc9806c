namespace Harpoon {
	using System;
	using System.Diagnostics;

	public static class Util {
		/// <summary>
		/// Milliseconds since the game started.
		/// </summary>
		public static double CurrentMillis {
			get { return (DateTime.Now - Process.GetCurrentProcess().StartTime).TotalMilliseconds; }
		}
	}
}
