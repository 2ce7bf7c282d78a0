using System.Data;

namespace SQLTableAudit.Library
{
    /// <summary>
    /// Interface that should be implemented by classes that can be fillable from a dataset row
    /// </summary>
    public interface IFillable
    {
        /// <summary>
        /// Fills the model from a data row
        /// </summary>
        /// <param name="dr">the datarow that is to be parsed</param>
        void Fill(DataRow dr);
    }
}
