/*
 * Reads police forces, crime types and monthly crime counts from comma-separated files under
 * ~/App_Data, reading the file again on each call and skipping each file's header row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using static System.Globalization.CultureInfo;

namespace CrimePred.Repository
{
    public class CrimeDataRepository : ICrimeData
    {
        public List<PoliceForce> GetPoliceForces()
        {
            return Read("PoliceForces.csv").Skip(1).Select(r => new PoliceForce
            { Id = int.Parse(r[0]), Name = r[1], Latitude = double.Parse(r[2], InvariantCulture), Longitude = double.Parse(r[3], InvariantCulture) }).ToList();
        }

        public List<CrimeType> GetCrimeTypes()
        {
            return Read("CrimeTypes.csv").Skip(1).Select(r => new CrimeType { Id = int.Parse(r[0]), Name = r[1] }).ToList();
        }

        public List<CrimeCount> GetCrimeCounts()
        {
            var rows = Read("Crimes.csv");
            // Columns from the third on in the Crimes.csv header are month labels; appending "-01"
            // turns a label such as 2017-03 into 1 March 2017.
            var months = rows[0].Skip(2).Select(m => DateTime.Parse(m + "-01", InvariantCulture)).ToArray();
            // Each data row expands into one CrimeCount per month column, matched to months by
            // position; a row with more month columns than the header throws
            // IndexOutOfRangeException.
            return rows.Skip(1).SelectMany(r => r.Skip(2).Select((count, i) => new CrimeCount
            { PoliceForceId = int.Parse(r[0]), CrimeTypeId = int.Parse(r[1]), Month = months[i], Count = int.Parse(count) })).ToList();
        }

        private static List<string[]> Read(string file)
        {
            // Splits on every comma, so a field that itself holds a comma shifts the columns after
            // it.
            return File.ReadLines(HostingEnvironment.MapPath("~/App_Data/" + file)).Select(l => l.Split(',')).ToList();
        }
    }
}
