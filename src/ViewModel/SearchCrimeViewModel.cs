/*
 * Carries the search form's chosen forces, crime types and dates, plus the force and type lists
 * that GetModelForSearch fills.
 */
using CrimePred.Repository;
using System;
using System.Collections.Generic;

namespace CrimePred.ViewModel
{
    public class SearchCrimeViewModel
    {
        public List<string> PoliceForceId { get; set; }
        public List<string> CrimeTypeId { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public List<PoliceForce> PoliceForces { get; set; }
        public List<CrimeType> CrimeTypes { get; set; }
    }
}
