/*
 * Plain holder pairing a numeric Id with an optional Data string.
 */
namespace Assets.SimpleAndroidNotifications
{
   public class NotificationCallback
   {
      public int Id = 0;
      public string Data = null;
   }
}
