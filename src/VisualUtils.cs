/*
 * Changes a window's show state by passing the chosen state to the Win32 ShowWindow call.
 */
using System;
using System.Runtime.InteropServices;

namespace Syvetix.GSUtils
{
	public class VisualUtils
	{
		/// <summary>
		/// Values match the Win32 show-window command codes.
		/// </summary>
		public enum WindowStates
		{
			sw_shownormal = 1,
			sw_showminimized = 2,
			sw_restore = 9
		}

		[DllImport("user32.dll")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		public static void ManipulateWindow(IntPtr hWnd, WindowStates state)
		{
			ShowWindow(hWnd, (int)state);
		}
	}
}
