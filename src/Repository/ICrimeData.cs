/*
 * Defines the data source contract and the plain records it returns; one CrimeCount is one force's
 * count of one crime type in one month.
 */
using System;
using System.Collections.Generic;

namespace CrimePred.Repository
{
    public interface ICrimeData
    {
        List<PoliceForce> GetPoliceForces();
        List<CrimeType> GetCrimeTypes();
        List<CrimeCount> GetCrimeCounts();
    }

    public class PoliceForce
    {
        public int Id;
        public string Name;
        public double Latitude, Longitude;
    }

    public class CrimeType
    {
        public int Id;
        public string Name;
    }

    public class CrimeCount
    {
        public int PoliceForceId, CrimeTypeId, Count;
        public DateTime Month;
    }
}
