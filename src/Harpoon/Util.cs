namespace Harpoon {
	using System;
	using System.Diagnostics;

	public static class Util {
		private static readonly DateTime gameStarted = Process.GetCurrentProcess().StartTime;

		/// <summary>
		/// Milliseconds since the game started.
		/// </summary>
		public static double CurrentMillis {
			get { return (DateTime.Now - gameStarted).TotalMilliseconds; }
		}
	}
}
