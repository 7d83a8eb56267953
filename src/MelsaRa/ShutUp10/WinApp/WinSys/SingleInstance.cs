using System;
using System.Threading;

namespace MelsaRa.ShutUp10.WinApp.WinSys
{
	public static class SingleInstance
	{
		/// <summary>
		/// The mutex is created unowned, so only a successful WaitOne below takes it, once, and
		/// the one release in DeInitialize frees it.
		/// </summary>
		static Mutex mutex = new Mutex(false, "{5171BDA4-CB47-4ECB-9309-73268D5A429F}");
		static bool DoesThisAppOwnTheMutex = false; // it has to be stored since OwnMutex can be called repeatedly by two instances of shutup10 running in parallel; when shutup10 closes it checks and releases the mutex if it owns it 

		public static void DeInitialize()
		{
			if (DoesThisAppOwnTheMutex)
			{
				mutex.ReleaseMutex();
			}
		}

		public static bool IsFirstInstanceOfApplication(bool waitForOtherAppToFinish)
		{
			// Waiting up to ten seconds lets a restarting copy take over once the old one exits;
			// with false the check is immediate.
			if (mutex.WaitOne(waitForOtherAppToFinish == true ? TimeSpan.FromSeconds(10) : TimeSpan.Zero, true) == true)
			{
				DoesThisAppOwnTheMutex = true;
				return true;
			}
			else
			{
				// if the mutex is already taken (by a previous shutup10 app)
				// when shutup10 starts and there is already a shutup10 instance running
				// send show-message to running shutup10 instance
				NativeMethods.PostMessage(
					(IntPtr)0xFFFF, // HWND_BROADCAST
					NativeMethods.WM_SHOWME,
					IntPtr.Zero,
					IntPtr.Zero);
				// Reset so DeInitialize never releases a mutex this copy does not hold.
				DoesThisAppOwnTheMutex = false;
				return false;
			}
		}
	}
}
