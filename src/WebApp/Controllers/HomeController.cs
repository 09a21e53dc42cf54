/*
 * Serves the search and forecast pages and answers their JSON queries through the injected
 * ICrimeDataService. SearchCrimes collects one marker per requested police force. SearchForcast
 * takes per-force series for one crime type and forecasts one month at a time into the
 * session-held ForcastedResult list. Each step after the first reads the force's previous result
 * back from that list. ForecastCrimes fits the model and shifts its forecast by differences from
 * the latest observations.
 */
using CrimePred.BusinessService;
using CrimePred.ViewModel;
using Extreme.Mathematics;
using Extreme.Statistics;
using Extreme.Statistics.TimeSeriesAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace CrimePred.WebApp.Controllers
{
    public class HomeController : Controller
    {
        private ICrimeDataService _crimeService;

        public HomeController(ICrimeDataService crimeService)
        {
            _crimeService = crimeService;
        }

        [HttpGet]
        public ActionResult SearchCrimes(SearchCrimeViewModel result)
        {
            List<MarkerModel> finalResult = new List<MarkerModel>();
            foreach (string forceId in result.PoliceForceId ?? new List<string>())
            {
                // int.Parse throws FormatException on a non-numeric id, and a null PoliceForceId
                // gives an empty JSON array.
                int policeforceid = int.Parse(forceId);
                List<int> CrimeType = new List<int>();
                if (result.CrimeTypeId != null)
                {
                    foreach (string id in result.CrimeTypeId)
                    {
                        CrimeType.Add(int.Parse(id));
                    }
                }
                // An empty crime-type list is passed to the service as null, not as an empty list.
                if (CrimeType.Count > 0)
                {
                    MarkerModel m = _crimeService.GetMarker(policeforceid, CrimeType, result.fromDate, result.toDate);
                    finalResult.Add(m);
                }
                else
                {
                    MarkerModel m = _crimeService.GetMarker(policeforceid, null, result.fromDate, result.toDate);
                    finalResult.Add(m);
                }

            }

            return Json(finalResult, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Index()
        {
            var val = _crimeService.GetModelForSearch();
            return View(val);
        }
        [HttpGet]
        public ActionResult Forecast()
        {
            var val = _crimeService.GetModelForSearch();
            return View(val);
        }

        /// <summary>
        /// Creates the list on first use and stores it in session, so later calls in the same
        /// session get and change that same instance.
        /// </summary>
        private List<ForecastResult> ForcastedResult
        {

            get
            {
                if (Session["ForcastedResult"] == null)
                {
                    List<ForecastResult> forcastedResult = new List<ForecastResult>();

                    Session["ForcastedResult"] = forcastedResult;
                    return forcastedResult;
                }
                else
                {
                    return (List<ForecastResult>)Session["ForcastedResult"];
                }
            }
            set
            {
                Session["ForcastedResult"] = value;
            }
        }
        [HttpGet]
        public JsonResult SearchForcast(SearchCrimeViewModel result)
        {

            int? ctid = null;

            // Clearing the shared list stops results from an earlier request from being found by
            // the Last lookup below.
            ForcastedResult.Clear();


            foreach (string id in result.CrimeTypeId ?? new List<string>())
            {
                ctid = int.Parse(id);
                break;
            }
            if (ctid == null)
                return Json(ForcastedResult, JsonRequestBehavior.AllowGet);
            var data = _crimeService.GetPrediction(ctid.Value);

            DateTime lastDataDate = new DateTime(2017, 8, 1);
            DateTime fromDate = result.fromDate.Value;
            // Counts whole months between fromDate and the fixed last-data date; a fromDate three
            // months earlier gives 3 rounds. Math.Abs counts later fromDates too, and the same
            // month gives no rounds and an empty result. fromDate must have a value, or .Value
            // throws.
            int months = (lastDataDate.Year - fromDate.Year) * 12 + lastDataDate.Month - fromDate.Month;

            for (int s = 0; s < Math.Abs(months); s++)
            {
                if (s == 0)
                {
                    foreach (var item in data)
                    {
                        ForecastResult firstPrediction = ForecastCrimes(item.policeForceId, item.predictions, ctid.Value, fromDate.AddMonths(s));
                        ForcastedResult.Add(firstPrediction);
                    }
                }
                else
                {
                    foreach (var item in data)
                    {
                        // Each later step adds only this force's latest prediction to the original
                        // series, not all earlier predictions.
                        List<double> observations = item.predictions.ToList();
                        // Step 0 adds a result for every item in data, so this lookup has a match.
                        ForecastResult previous = ForcastedResult.Last(x => x.crimeTypeId == ctid && x.policeForceId == item.policeForceId);
                        observations.Add(previous.prediction);
                        ForecastResult nextPrediction = ForecastCrimes(item.policeForceId, observations.ToArray(), ctid.Value, fromDate.AddMonths(s));
                        ForcastedResult.Add(nextPrediction);
                    }
                }
            }
            return Json(ForcastedResult.ToList(), JsonRequestBehavior.AllowGet);
        }

        private ForecastResult ForecastCrimes(int policeForceId, double[] obs, int cid, DateTime d)
        {
            // Fits an ARIMA model to obs with the arguments 4, 1, 2, then forecasts three steps,
            // each rounded half away from zero.
            ArimaModel model = new ArimaModel(obs, 4, 1, 2);
            model.Compute();
            Vector<double> forecast = model.Forecast(3);
            double[] Final = forecast.ToArray();
            for (int i = 0; i < Final.Length; i++)
            {
                Final[i] = Math.Round(Final[i], 0, MidpointRounding.AwayFromZero);
            }
            obs = obs.ToList().Concat(new double[] { Final[2] }).ToArray();
            double delta = 0;
            double delta1 = 0;
            double result1 = 0;

            List<double> resultValues = new List<double>();
            var firstz = Final[0];
            // Trace with last original observations 10, 12 and forecasts [11, 13, 14]: obs becomes
            // ..., 10, 12, 14, so firstValue is 10 and delta1 is -1. Step i=1 gives 13 - 1 = 12
            // and delta1 = ((12 - 13) + -1) / 2 = -1. Step i=2 gives 14 - 1 = 13, which is
            // returned.
            var firstValue = obs[obs.Length - 3];
            delta = firstValue - firstz;
            delta1 = delta;
            int limit = 3;
            for (int i = 1; i < 3; i++)
            {
                // The break makes the inner loop run once per i, with j = 3, so zi is always the
                // last original observation.
                for (int j = limit; j > 0; j--)
                {
                    var z = Final[i];
                    var zi = obs[obs.Length - (j - 1)];
                    delta = zi - z;
                    result1 = Math.Round(Final[i] + delta1, 0, MidpointRounding.AwayFromZero);
                    resultValues.Add(result1);
                    delta1 = (delta + delta1) / 2;
                    break;
                }
            }
            ForecastResult fr = new ForecastResult();
            fr.crimeTypeId = cid;
            fr.date = d;
            fr.policeForceId = policeForceId;
            // resultValues always holds two values, and the second, built from Final[2], becomes
            // the prediction.
            fr.prediction = resultValues[1];
            return fr;
        }

        public ActionResult About()
        {
            return View();
        }

        public ActionResult Contact()
        {
            return View();
        }
    }
}
