// Stand-in for Firebase Analytics: no analytics service here, so LogEvent prints the event. Not Firebase's code.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name) => System.Console.WriteLine("Analytics event: " + name);
	}

	public class Parameter
	{
	}
}
