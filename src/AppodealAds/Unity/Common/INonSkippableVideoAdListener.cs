/*
 * Declares callbacks for non-skippable video load, failure, show and finish, plus close with a
 * finished flag.
 */
namespace AppodealAds.Unity.Common
{
	public interface INonSkippableVideoAdListener
	{
		void onNonSkippableVideoLoaded();
		void onNonSkippableVideoFailedToLoad();
		void onNonSkippableVideoShown();
		void onNonSkippableVideoFinished();
		void onNonSkippableVideoClosed(bool finished);
	}
}
