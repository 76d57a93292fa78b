// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform): Activate does
// nothing and answers an instance; signing in is done by the engine stand-in's Social.localUser.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform mInstance;

        public static PlayGamesPlatform Activate()
        {
            if (mInstance == null)
            {
                mInstance = new PlayGamesPlatform();
            }
            return mInstance;
        }
    }
}
