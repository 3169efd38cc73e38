/*
 * Result returned to API callers, built from the engine's NNumberData. The plate text joins the
 * four parts in area, class, kana, number order, which is not their field order in NNumberData.
 * AreaPlates and AreaConfidences hold those parts and their confidences in the joined order.
 */
using System.Drawing;

namespace Japanese.ALPR.Server.AxNcamAlpr.Models
{
    public class LicensePlateRecognitionResult
    {
        public string LicensePlate { get; set; }
        public float Confidence { get; set; }
        public Rectangle Rect { get; set; }
        public string PlateColor { get; set; }

        public string[] AreaPlates { get; set; }
        public float[] AreaConfidences { get; set; }

        public LicensePlateRecognitionResult()
        {

        }

        public LicensePlateRecognitionResult(NNumberData numdata)
        {
            // E.g. parts "A", "B", "C" and "D" for area, class, kana and number give "ABCD".
            LicensePlate = numdata.szArea + numdata.szClass + numdata.szKana + numdata.szNumber;

            AreaPlates = new string[]
            {
                numdata.szArea,
                numdata.szClass,
                numdata.szKana,
                numdata.szNumber
            };

            AreaConfidences = new float[]
            {
                numdata.fAccArea,
                numdata.fAccClass,
                numdata.fAccKana,
                numdata.fAccNumber
            };

            Confidence = numdata.fAccTotal;
            // The raw color code as text, e.g. 1 becomes "1", matching the NPLATE_COLOR codes.
            PlateColor = numdata.iPlateColor.ToString();
        }
    }
}
