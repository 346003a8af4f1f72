// SDK stand-in (Twitter Kit): a signed-in session; none is ever made here, so the player is never signed in.
namespace TwitterKit.Unity
{
	public class TwitterSession
	{
	}
}
