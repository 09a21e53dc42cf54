/*
 * Holds one forecast value for a crime type, police force and date.
 */
using System;

namespace CrimePred.ViewModel
{
    public class ForecastResult
    {
        public int crimeTypeId { get; set; }
        public int policeForceId { get; set; }
        public DateTime date { get; set; }
        public double prediction { get; set; }
    }
}
