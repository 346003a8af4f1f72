/*
 * Declares a Twitter backend's operations; the TwitterSession returned by Session is what
 * RequestEmail and Compose take as input.
 */
namespace TwitterKit.Internal
{
    using TwitterKit.Unity;

    interface ITwitter
    {
        void Init(string consumerKey, string consumerSecret);

        void LogIn();

        void LogOut();

        TwitterSession Session();

        void RequestEmail(TwitterSession session);

        void Compose(TwitterSession session, string imageUri, string text, string[] hashtags);
    }
}
