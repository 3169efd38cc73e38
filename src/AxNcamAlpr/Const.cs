/*
 * Integer codes shared with the engine: every engine call in AxNcamAlprAPI is checked against
 * NALPR_SUCCESS (0), and the rest are the plate size, plate color and score-mode codes.
 */
namespace Japanese.ALPR.Server.AxNcamAlpr
{
    public class Const
    {
        public const int NALPR_SUCCESS = 0;
        public const int NALPR_ERROR_INITIALIZE = 1;
        public const int NALPR_ERROR_LOADIMAGE = 2;
        public const int NALPR_ERROR_FUNCTION = 3;

        public const int NPLATE_SIZE_ERROR = 0;
        public const int NPLATE_SIZE_MEDIUM = 1;
        public const int NPLATE_SIZE_BIG = 2;

        public const int NPLATE_COLOR_ERROR = 0;
        public const int NPLATE_COLOR_PRIVATE = 1;
        public const int NPLATE_COLOR_BUSINESS = 2;

        public const int NENGINE_SCORE_SECTION = 0;
        public const int NENGINE_SCORE_TOTAL = 1;
    }
}
