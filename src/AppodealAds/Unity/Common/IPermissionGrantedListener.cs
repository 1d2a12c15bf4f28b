/*
 * Declares two permission callbacks, each receiving an integer result code.
 */
namespace AppodealAds.Unity.Common
{
	public interface IPermissionGrantedListener
	{
		void writeExternalStorageResponse(int result);
		void accessCoarseLocationResponse(int result);
	}
}
