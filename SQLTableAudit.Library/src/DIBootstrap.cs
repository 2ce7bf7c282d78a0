/*
 * Registers the library's Ninject bindings, mapping ISqlScriptRepository to SqlScriptRepository
 * and IAuditTableProvider to SqlAuditTableProvider.
 */
using Ninject;
using Ninject.Modules;
using SQLTableAudit.Core;
using SQLTableAudit.Library.AuditTable;

namespace SQLTableAudit.Library
{
	internal sealed class DIBootstrap : IDIBootstrap
	{
		public void AddBindings(IKernel kernel)
		{
			kernel.Bind<ISqlScriptRepository>().To<SqlScriptRepository>();
			kernel.Bind<IAuditTableProvider>().To<SqlAuditTableProvider>();
		}
	}
}
