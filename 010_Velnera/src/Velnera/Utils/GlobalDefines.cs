namespace Velnera.Utils
{
    /// <summary>
    /// Settings and flags shared by the programs.
    /// </summary>
    public class GlobalDefines
    {
        /// <summary>The web portal that the "open site", register and find-password links open.</summary>
        public static string Dq123WebUrl = "http://www.quotetool.example";
        public static string ExWinnerWebUrl = "http://www.quotetool.example/download/exwinner.php";

        /// <summary>Whether the news alert balloon is shown.</summary>
        public static bool ShowAlertBalloon4Dalritec = true;
    }
}
