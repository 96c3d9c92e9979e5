/*
 * Two callbacks, each getting an integer result for one permission request.
 */
namespace AppodealAds.Unity.Common
{
	public interface IPermissionGrantedListener
	{
		void writeExternalStorageResponse (int result);

		void accessCoarseLocationResponse (int result);
	}
}
