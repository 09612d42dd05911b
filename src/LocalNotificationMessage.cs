/*
 * Plain data holder for one local notification's text, title, badge and sound file.
 */
namespace DRADELOR
{
    public class LocalNotificationMessage
    {
        public string message;
        public string title;
        public string badge;
        public string soundFileName;
    }
}
