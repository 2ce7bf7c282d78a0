/*
 * Event data that carries the database involved in removing objects.
 */
using System;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.Audit
{
	public class RemoveObjectsEventArgs : EventArgs
	{
		public RemoveObjectsEventArgs()
		{
		}

		public IDatabase Database { get; set; }
	}
}
