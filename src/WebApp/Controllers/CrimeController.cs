/*
 * Serves the crime search page and returns marker data as JSON, passing both requests to the
 * injected ICrimeDataService.
 */
using CrimePred.BusinessService;
using CrimePred.ViewModel;
using System;
using System.Web;
using System.Web.Mvc;

namespace CrimePred.WebApp.Controllers
{
    public class CrimeController : Controller
    {
        private ICrimeDataService _crimeService;

        public CrimeController(ICrimeDataService crimeService)
        {
            this._crimeService = crimeService;
        }

        // GET: Crime
        public ActionResult Index()
        {
            var val = _crimeService.GetModelForSearch();
            return View(val);
        }


        [HttpGet]
        public JsonResult GetMarker(string id)
        {
            var result = _crimeService.GetMarker(id);
            // AllowGet is needed because MVC refuses JSON responses to GET requests by default.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        
    }
}
