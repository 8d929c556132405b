/*
 * Formats seconds as minutes:seconds:hundredths; e.g. 75.5 gives "1:15:50".
 */
namespace Velnotia {
    public class Utils {
        public static string formatTime(float time) {
            return ((int)(time / 60)) + ":" + ((int)(time % 60)).ToString("D2") + ":" + ((int)((time * 100) % 100)).ToString("D2");
        }
    }
}
