// Stand-in for the Google Play Games plugin: nobody is signed in, no achievement is unlocked.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();
		public static bool Activated;

		public static void Activate() { Activated = true; }
		public BasicApi.Achievement GetAchievement(string achievementId) { return new BasicApi.Achievement(); }
		public void SignOut() { }
	}
}

namespace GooglePlayGames.BasicApi
{
	public class Achievement
	{
		public bool IsUnlocked;
	}

	public enum ResponseStatus { Success }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
}
