/*
 * Map marker data: a police force's position and its crime total.
 */
namespace CrimePred.ViewModel
{
    public class MarkerModel
    {
        public int id { get; set; }
        public string name { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int crimeCount { get; set; }
    }
}
