/*
 * Mirrors NEngineParam with properties so it can be saved and loaded as JSON. CopyFrom fills it
 * from the engine struct when the file is first written. SetTo writes every value back into the
 * caller's struct after the file is read. A field added to NEngineParam must be added here and to
 * both methods, or it is never saved or applied.
 */
namespace Japanese.ALPR.Server.AxNcamAlpr.Models
{
    public class NEngineParamConfig
    {
        public int iUseAlgorithm1 { get; set; }
        public int[] iAlgo1BlockSize { get; set; }
        public int iUseAlgorithm2 { get; set; }
        public int iAlgo2StepNum { get; set; }
        public int iAlgo2RangeMin { get; set; }
        public int iAlgo2RangeMax { get; set; }

        public int iUseAlgorithm3 { get; set; }
        public int iAlgo3StepNum { get; set; }
        public int iAlgo3RangeMin { get; set; }
        public int iAlgo3RangeMax { get; set; }

        public int iWorkImageWidth { get; set; }

        public int iScoreMode { get; set; }

        public int iDetectMinScore { get; set; }
        public int iDetectMinWidth { get; set; }
        public int iDetectTimeout { get; set; }

        public void CopyFrom(NEngineParam src)
        {
            this.iUseAlgorithm1 = src.iUseAlgorithm1;
            // Copies the array reference, so this object and the source struct share one array.
            this.iAlgo1BlockSize = src.iAlgo1BlockSize;
            this.iUseAlgorithm2 = src.iUseAlgorithm2;
            this.iAlgo2StepNum = src.iAlgo2StepNum;
            this.iAlgo2RangeMin = src.iAlgo2RangeMin;
            this.iAlgo2RangeMax = src.iAlgo2RangeMax;
            this.iUseAlgorithm3 = src.iUseAlgorithm3;
            this.iAlgo3StepNum = src.iAlgo3StepNum;
            this.iAlgo3RangeMin = src.iAlgo3RangeMin;
            this.iAlgo3RangeMax = src.iAlgo3RangeMax;

            this.iWorkImageWidth = src.iWorkImageWidth;
            this.iScoreMode = src.iScoreMode;
            this.iDetectMinScore = src.iDetectMinScore;
            this.iDetectMinWidth = src.iDetectMinWidth;
            this.iDetectTimeout = src.iDetectTimeout;
        }

        /// <summary>
        /// dest is passed by ref because NEngineParam is a struct; a plain parameter would update
        /// only a copy.
        /// </summary>
        public void SetTo(ref NEngineParam dest)
        {
            dest.iUseAlgorithm1 = this.iUseAlgorithm1;
            // Assigns the deserialized array itself, so a file with more or fewer than four
            // entries puts that array in the struct unchanged.
            dest.iAlgo1BlockSize = this.iAlgo1BlockSize;
            dest.iUseAlgorithm2 = this.iUseAlgorithm2;
            dest.iAlgo2StepNum = this.iAlgo2StepNum;
            dest.iAlgo2RangeMin = this.iAlgo2RangeMin;
            dest.iAlgo2RangeMax = this.iAlgo2RangeMax;
            dest.iUseAlgorithm3 = this.iUseAlgorithm3;
            dest.iAlgo3StepNum = this.iAlgo3StepNum;
            dest.iAlgo3RangeMin = this.iAlgo3RangeMin;
            dest.iAlgo3RangeMax = this.iAlgo3RangeMax;

            dest.iWorkImageWidth = this.iWorkImageWidth;
            dest.iScoreMode = this.iScoreMode;
            dest.iDetectMinScore = this.iDetectMinScore;
            dest.iDetectMinWidth = this.iDetectMinWidth;
            dest.iDetectTimeout = this.iDetectTimeout;
        }
    }
}
