// Stand-in for Unity's ad service (UnityEngine.Advertisements), which is not rebuilt: it is ready
// once initialized, and counts the ads it is asked to show.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		public static int Shown;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady()
		{
			return initialized;
		}

		public static void Show()
		{
			Shown++;
		}
	}
}
