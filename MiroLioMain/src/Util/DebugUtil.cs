/*
 * ClearAllData empties the Folder, Document and DocumentAll tables inside one transaction. It
 * returns the total number of rows deleted, or 0 after logging and rolling back when any step
 * throws.
 */
using System;
using System.Data;
using Framework.Core.Logger;
using Framework.Data.DataAccess;
using MiroLio.Main.Server;

namespace MiroLio.Main.Util
{
	/// <summary>
	/// Description of DebugUtil.
	/// </summary>
	public class DebugUtil
	{
        public static int ClearAllData()
        {
            IDbTransaction transaction = null;
            IDataAccess dataAccess = null;
            int result = 0;//一共更改了多少条数据
            try
            {
                dataAccess = DataAccessFactory.Instance.getDataAccess();
                string[] sqls = {
                                    "DELETE FROM Folder",
                                    "DELETE FROM Document",
                                    "DELETE FROM DocumentAll"
                                };

                // The connection must be open before a transaction can begin on it.
                dataAccess.Open();
                transaction = dataAccess.BeginTransaction();
                
                for (int i = 0; i < sqls.Length; i++)
                {
                    LogManager.Instance.GetLogger().Debug(null, "Clear using: " + sqls[i]);
                    // Counts are summed across the three statements; for example, 3 folders, 10
                    // documents and 25 versions give 38.
                    result += dataAccess.ExecuteNonQuery(sqls[i]);
                }
                transaction.Commit();
                return result;
            }
            catch (Exception e)
            {
                LogManager.Instance.GetLogger().Error(null, e);
                if (transaction != null)
                    transaction.Rollback();
                // A failure also returns 0, the same value as clearing tables that were already
                // empty.
                return 0;
            }
            finally
            {
                // Runs on success and on failure, so the connection is closed after either commit
                // or rollback.
                dataAccess.Close();
            }
        }
	}
}
