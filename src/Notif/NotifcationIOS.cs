/*
 * Declares an iOS counterpart type whose constructor performs no work.
 */
namespace Notif
{
	public class NotifcationIOS
	{
		public NotifcationIOS()
		{

		}
	}
}
