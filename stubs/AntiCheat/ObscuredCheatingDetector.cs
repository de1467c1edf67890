// Small working replacement for the Anti-Cheat Toolkit's ObscuredCheatingDetector: every obscured
// value keeps a plain copy beside its encoded one; a read whose decoded value no longer matches the
// copy reports here, and the running detection calls its callback once and stops.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public static class ObscuredCheatingDetector
	{
		private static Action ms_callback;

		public static void StartDetection(Action callback)
		{
			ms_callback = callback;
		}

		// Called by the obscured types when a kept value does not match its copy.
		internal static void ReportCheat()
		{
			Action callback = ms_callback;
			if (null == callback)
				return;

			ms_callback = null;
			callback();
		}
	}
}
