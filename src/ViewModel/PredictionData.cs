/*
 * One police force's monthly counts for one crime type.
 */
namespace CrimePred.ViewModel
{
    public class PredictionData
    {
        public int policeForceId { get; set; }
        public double[] predictions { get; set; }
    }
}
