/*
 * Lets a module register its own Ninject bindings with a shared kernel.
 */
using Ninject;

namespace SQLTableAudit.Core
{
    public interface IDIBootstrap
    {
        void AddBindings(IKernel kernel);
    }
}
