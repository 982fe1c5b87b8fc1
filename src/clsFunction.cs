/*
 * Writes one audit row into tbAuditData through a parameterised INSERT, using the object's
 * DBManager, which it opens and then disposes on every call.
 */
using System.Data;
using DataAccessLayer;

/// <summary>
/// Shared helpers of the pages: the audit record written after each change.
/// </summary>
public class clsFunction
{
    /// <summary>
    /// Explicit values fix the stored integers: casting eActionCategory.ParameterDeleted to int
    /// gives 3, the form Insert_AuditData accepts.
    /// </summary>
    public enum eActionCategory { ParameterAdded = 1, ParameterUpdated = 2, ParameterDeleted = 3 }

    public enum eActionComment { ParameterAdded = 1, ParameterUpdated = 2, ParameterDeleted = 3 }

    /// <summary>
    /// One DBManager lives as long as this object; Dispose in Insert_AuditData only releases its
    /// connection, so each later call reopens it.
    /// </summary>
    AccessDB dbobj = new AccessDB();

    /// <summary>
    /// Stores one row in tbAuditData with exactly the values given.
    /// </summary>
    public void Insert_AuditData(int UserId, string ActionDate, int ActionCategory, int RecordId, string TableName, int ActionComment, string Status)
    {
        try
        {
            dbobj.dbManager.Open();
            // Seven slots, indices 0 to 6, one for each placeholder in the INSERT below.
            dbobj.dbManager.CreateParameters(7);
            dbobj.dbManager.AddParameters(0, "@UserId", UserId, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(1, "@ActionDate", ActionDate, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(2, "@ActionCategory", ActionCategory, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(3, "@RecordId", RecordId, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(4, "@TableName", TableName, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(5, "@ActionComment", ActionComment, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(6, "@Status", Status, ParameterDirection.Input);
            dbobj.dbManager.ExecuteNonQuery(CommandType.Text,
                "INSERT INTO tbAuditData (UserId, ActionDate, ActionCategory, RecordId, TableName, ActionComment, Status) " +
                "VALUES (@UserId, @ActionDate, @ActionCategory, @RecordId, @TableName, @ActionComment, @Status)");
        }
        finally
        {
            // Runs even when the insert throws, so the connection is released; the exception still
            // reaches the caller.
            dbobj.dbManager.Dispose();
        }
    }
}
