/*
 * Creates MVC controllers through a Ninject kernel, so each controller's constructor receives its
 * dependencies from the bindings that the factory's constructor registers.
 */
using CrimePred.BusinessService;
using CrimePred.Repository;
using System;
using System.Web;
using System.Web.Routing;

namespace CrimePred.Infrastructure
{
    using Ninject;
    using System.Web.Mvc;

    public class NinjectControllerFactory : DefaultControllerFactory
    {
        private IKernel kernel;

        // .. constructor
        public NinjectControllerFactory()
        {
            kernel = new StandardKernel();
            // The bindings must exist before any controller is requested, because Get resolves
            // constructor parameters such as ICrimeDataService through them.
            AddBindings();
        }

        // .. overridden
        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            // A null controllerType yields null without a kernel lookup.
            return controllerType == null
                ? null
                : (IController)kernel.Get(controllerType);
        }

        // .. private
        private void AddBindings()
        {
            kernel.Bind<ICrimeData>().To<CrimeDataRepository>();
            kernel.Bind<ICrimeDataService>().To<CrimeDataService>();
        }

        // Public Properties
        public IKernel GetKernel{
            get{ 
                return kernel;
            }
        }

    }

}
