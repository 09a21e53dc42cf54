/*
 * Declares the crime queries CrimeDataService implements: search options, per-force marker totals
 * and per-force monthly series.
 */
using CrimePred.ViewModel;
using System;
using System.Collections.Generic;

namespace CrimePred.BusinessService
{
    public interface ICrimeDataService
    {
        SearchCrimeViewModel GetModelForSearch();
        MarkerModel GetMarker(int policeForceId, List<int> crimeTypeIds, DateTime? fromDate, DateTime? toDate);
        MarkerModel GetMarker(string id);
        List<PredictionData> GetPrediction(int crimeTypeId);
    }
}
