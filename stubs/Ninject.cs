// Stand-in for Ninject and Ninject.Web.Common (not served here): the members NinjectWebCommon calls.
// The kernel builds bound types, and unbound concrete classes through their widest constructor;
// Bootstrapper hands it to MVC as its DependencyResolver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject
{
    public interface IKernel : IDisposable, IDependencyResolver
    {
        Binding<T> Bind<T>();
    }

    public class Binding<T>
    {
        readonly StandardKernel kernel;

        internal Binding(StandardKernel k) { kernel = k; }

        public void To<TImplementation>() where TImplementation : T
        {
            kernel.bindings[typeof(T)] = () => kernel.Build(typeof(TImplementation));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            kernel.bindings[typeof(T)] = () => method(kernel);
        }
    }

    public class StandardKernel : IKernel
    {
        internal readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

        public Binding<T> Bind<T>() { return new Binding<T>(this); }

        internal object Build(Type type)
        {
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return ctor.Invoke(ctor.GetParameters().Select(p => GetService(p.ParameterType)).ToArray());
        }

        public object GetService(Type type)
        {
            Func<object> make;
            if (bindings.TryGetValue(type, out make))
                return make();
            return type.IsClass && !type.IsAbstract && type.GetConstructors().Any() ? Build(type) : null;
        }

        public IEnumerable<object> GetServices(Type type)
        {
            object service = GetService(type);
            return service == null ? new object[0] : new[] { service };
        }

        public void Dispose() { bindings.Clear(); }
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        static IKernel kernel;

        public IKernel Kernel { get { return kernel; } }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            DependencyResolver.SetResolver(kernel);
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }
        public void Dispose() { }
    }

    public class NinjectHttpModule : OnePerRequestHttpModule { }

    public class HttpApplicationInitializationHttpModule : OnePerRequestHttpModule { }
}
