/*
 * Holds the main form so non-UI code can reach its labels and Invoke; null until MainForm's
 * constructor sets it.
 */
namespace Japanese.ALPR.Server.Base
{
    public static class Global
    {
        public static MainForm mainForm;
    }
}
