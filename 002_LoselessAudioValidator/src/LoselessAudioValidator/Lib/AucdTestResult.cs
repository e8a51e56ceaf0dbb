/*
 * Carries one integer, several independently settable float values and a result kind, with no
 * logic beyond setting the starting result.
 */
namespace LoselessAudioValidator.Lib
{
    public class AucdTestResult
    {
        public AucdTestResult()
        {
            // Result starts as Unknown, while every numeric property starts at zero until a caller
            // assigns it.
            Result = AucdTestResultType.Unknown;
        }

        public int Possibility { get; set; }

        public float PossibilityBoundaryFrequency { get; set; }

        // ReSharper disable once InconsistentNaming
        public float CoefficientNonlinearityAPhase { get; set; }

        public float LowCutFrequency { get; set; }

        public float HiCutFrequency { get; set; }

        public float LoBoundaryFrequency { get; set; }

        public float HiBoundaryFrequency { get; set; }

        public float FirstOrderSmothness { get; set; }

        public float SecondOrderSmothness { get; set; }

        public AucdTestResultType Result { get; set; }
    }
}
