// Stand-in for Unity's ads service (UnityEngine.Advertisements), not rebuilt: it holds whether an ad
// is ready (true unless the host or a test says not) and counts the ads shown. Nothing is shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		internal static bool ready = true;
		internal static int shown;

		public static bool IsReady() { return ready; }

		public static void Show() { shown++; }
	}
}
