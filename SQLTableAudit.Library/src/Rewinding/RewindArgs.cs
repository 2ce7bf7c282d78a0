/*
 * Input for a rewind run: the table, the audit data filter, the manipulation table name and
 * schema, a script flag, and a progress event. RewindFeedBackEventArgs carries a decimal
 * percentage to subscribers of OnPercentageRecieved.
 */
using System;
using SQLTableAudit.Library.AuditTable;
using SQLTableAudit.Library.Tables;

namespace SQLTableAudit.Library.Rewinding
{
    public class RewindFeedBackEventArgs : EventArgs
    {
        private decimal _percentage;

        /// <summary>
        /// The percentage is passed through unchanged, with no range enforced.
        /// </summary>
        public RewindFeedBackEventArgs(decimal percentage)
        {
            _percentage = percentage;
        }

        public decimal Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }
    }

    public class RewindArgs
    {
        private EventHandler<RewindFeedBackEventArgs> _onPercentageRecievedHandler;
        private ITable _table;
        private AuditDataFilter _dataFilter;
        private string _manipulationTable;
        private object _manipulationTableSchema; 
        private bool _forScript;

        public RewindArgs()
        {
            // Starting with an empty handler means RaiseOnPercentageRecieved can be called with no
            // subscribers and never meets a null delegate.
            _onPercentageRecievedHandler = (s, e) => { };
        }

        public event EventHandler<RewindFeedBackEventArgs> OnPercentageRecieved
        {
            // The explicit accessors combine onto the private delegate, so removing every
            // subscriber still leaves the empty starting handler.
            add { _onPercentageRecievedHandler += value; }
            remove { _onPercentageRecievedHandler -= value; }
        }

        public void RaiseOnPercentageRecieved(decimal percentage)
        {
            // Handlers run synchronously on the calling thread, in the order they were added.
            _onPercentageRecievedHandler(this, new RewindFeedBackEventArgs(percentage));
        }

        public ITable Table
        {
            get { return _table; }
            set { _table = value; }
        }

        public AuditDataFilter DataFilter
        {
            get { return _dataFilter; }
            set { _dataFilter = value; }
        }

        public string ManupulationTable
        {
            get { return _manipulationTable; }
            set { _manipulationTable = value; }
        }

        public object ManupulationTableSchema
        {
            get { return _manipulationTableSchema; }
            set { _manipulationTableSchema = value; }
        }

        public bool ForScript
        {
            get { return _forScript; }
            set { _forScript = value; }
        }
    }
}
