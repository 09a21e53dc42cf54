// Stand-in for Ninject, which no registry here serves: only what NinjectControllerFactory calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public interface IKernel
    {
        Binding<T> Bind<T>();
        object Get(Type type);
    }

    public class Binding<T>
    {
        internal Type Target;

        public void To<TImplementation>() where TImplementation : T
        {
            Target = typeof(TImplementation);
        }
    }

    public class StandardKernel : IKernel
    {
        private Dictionary<Type, Func<Type>> bindings = new Dictionary<Type, Func<Type>>();

        public Binding<T> Bind<T>()
        {
            var binding = new Binding<T>();
            bindings[typeof(T)] = () => binding.Target;
            return binding;
        }

        /// <summary>
        /// Real Ninject reports a cyclical dependency as an ActivationException, while this stub
        /// recurses until the stack overflows.
        /// </summary>
        public object Get(Type type)
        {
            var target = bindings.ContainsKey(type) ? bindings[type]() : type;
            var constructor = target.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray());
        }
    }
}
