/*
 * Builds one static Ninject kernel when Resolver is first used. It finds every non-interface
 * IDIBootstrap implementation in the assemblies loaded at that moment and lets each add its
 * bindings. Get then resolves from that kernel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject;
using Ninject.Parameters;
using Ninject.Syntax;

namespace SQLTableAudit.Core
{
    public class Resolver : IServiceLocator
    {
        private static readonly IKernel _kernel;

        static Resolver()
        {
            //Create a NinjectKernel
            _kernel = new StandardKernel();

            //Search all the loaded DLLs for the modules that are marked with IDIBootstrap (Dependency Injection) and add the module to the NinjectKernel
            List<Assembly> assemblyList = AppDomain.CurrentDomain.GetAssemblies().ToList();
            IEnumerable<Type> allTypes = assemblyList.SelectMany(GetSafeTypes);
            // IsAssignableFrom also matches IDIBootstrap itself, so interfaces are filtered out.
            IEnumerable<Type> bootstrappers = allTypes.Where(p => typeof(IDIBootstrap).IsAssignableFrom(p) && !p.IsInterface);

            foreach (Type type in bootstrappers)
            {
                // Each bootstrapper needs a parameterless constructor.
                var mod = (IDIBootstrap)Activator.CreateInstance(type);
                mod.AddBindings(_kernel);
            }
        }

        /// <summary>
        /// An assembly whose types fail to load is skipped rather than aborting the whole scan.
        /// </summary>
        private static IEnumerable<Type> GetSafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch
            {
            }
            return new Type[0];
        }

        public T Get<T>()
        {
            return _kernel.Get<T>();
        }
    }
}

internal interface IServiceLocator
{
    T Get<T>();
}
