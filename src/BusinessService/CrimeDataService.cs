/*
 * Answers map and forecast queries by loading the full record lists from an ICrimeData source on
 * every call and filtering, summing or grouping them in memory with LINQ.
 */
using CrimePred.Repository;
using CrimePred.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CrimePred.BusinessService
{
    public class CrimeDataService : ICrimeDataService
    {
        private ICrimeData _crimeData;

        public CrimeDataService(ICrimeData crimeData)
        {
            _crimeData = crimeData;
        }

        public SearchCrimeViewModel GetModelForSearch()
        {
            return new SearchCrimeViewModel { PoliceForces = _crimeData.GetPoliceForces(), CrimeTypes = _crimeData.GetCrimeTypes() };
        }

        public MarkerModel GetMarker(int policeForceId, List<int> crimeTypeIds, DateTime? fromDate, DateTime? toDate)
        {
            // First throws InvalidOperationException when no force has this id.
            var force = _crimeData.GetPoliceForces().First(f => f.Id == policeForceId);
            // Moves fromDate back to the first of its month, so 2017-03-15 becomes 2017-03-01 and
            // the March record, dated the 1st, still passes the filter below.
            var fromMonth = fromDate?.AddDays(1 - fromDate.Value.Day);
            // A null list or null date turns that filter off; toDate is compared as given, so a
            // toDate of 2017-03-15 keeps March but a toDate of 2017-02-28 drops it.
            var counts = _crimeData.GetCrimeCounts().Where(c => c.PoliceForceId == policeForceId
                && (crimeTypeIds == null || crimeTypeIds.Contains(c.CrimeTypeId)) && (fromMonth == null || c.Month >= fromMonth) && (toDate == null || c.Month <= toDate));
            // Sum over no matching records gives 0.
            return new MarkerModel { id = force.Id, name = force.Name, latitude = force.Latitude, longitude = force.Longitude, crimeCount = counts.Sum(c => c.Count) };
        }

        public MarkerModel GetMarker(string id)
        {
            // Totals every crime type and month; int.Parse throws FormatException on a non-numeric
            // id.
            return GetMarker(int.Parse(id), null, null, null);
        }

        public List<PredictionData> GetPrediction(int crimeTypeId)
        {
            // Gives one entry per force that has records of this type, holding its counts in month
            // order; forces without such records are left out.
            return _crimeData.GetCrimeCounts().Where(c => c.CrimeTypeId == crimeTypeId).GroupBy(c => c.PoliceForceId)
                .Select(g => new PredictionData { policeForceId = g.Key, predictions = g.OrderBy(c => c.Month).Select(c => (double)c.Count).ToArray() }).ToList();
        }
    }
}
