/*
 * A single shared LibServer runs the library's database work through one SimplePersistenceManager:
 * adding, updating and deleting entities, marking documents and folder trees as deleted or
 * restored, and reading projects, document versions and deleted documents. Each write method
 * issues its persistence calls, commits the manager's current transaction and closes the manager
 * in a finally block. Failures are handled in one of three ways, depending on the method: wrapped
 * in LibServerException, rethrown, or shown through MessageService with false returned.
 * SetFolderDeletedStatus changes the manager's ThrowExceptionWhenNoDataUpdated flag and sets it
 * back to true in its finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Framework.Data.Persistence;

using MiroLio.Main.Util;

using Framework.Core.Services.MessageService;
using Framework.Core.Logger;
using Framework.Data;

using Framework.Data.DataAccess;

using MiroLio.Main.Resource;

namespace MiroLio.Main.Server
{
    public sealed class LibServer
    {
        /// <summary>
        /// Lazily created on the first read of Instance; later reads return the same object.
        /// </summary>
        private static LibServer libServer = null;

        /// <summary>
        /// The manager shared by the write methods; the read methods further down take their own
        /// local reference from SimplePersistenceManager.Instance.
        /// </summary>
        SimplePersistenceManager pm = null;

        private LibServer()
        {
            pm = Framework.Data.Persistence.SimplePersistenceManager.Instance;
        }

        public static LibServer Instance
        {
            get
            {
                if (libServer == null)
                    libServer = new LibServer();
                return libServer;
            }
        }

        /// <summary>
        /// Any failure is logged at debug level and rethrown as LibServerException carrying the
        /// entity name, so this method returns true or throws and never returns false.
        /// </summary>
        public bool AddEntityToLib(LibEntity entity)
        {
            try
            {
                pm.InsertObject(entity);
                pm.CurrentTransaction.Commit();
                pm.Close();
            }
            catch (Exception e)
            {
                LogManager.Instance.GetLogger().Debug(this, e.Message + "\r\n" + e.StackTrace);
                throw new LibServerException("Failed to add entity '" + entity.Name + "' to library", e);
            }
            finally
            {
                pm.Close();
            }

            return true;
        }

        /// <summary>
        /// Add new doc to library
        /// </summary>
        /// <param name="peDoc"></param>
        /// <param name="peDocVersion"></param>
        /// <returns></returns>
        public bool AddDocToLib(PEDoc peDoc, PEDocVersion peDocVersion)
        {
            // The version row takes its version numbers from the document, so the stored version
            // matches the document's current version.
            peDocVersion.Version1 = peDoc.Version1;
            peDocVersion.Version2 = peDoc.Version2;

            try
            {
                // The document and its version row are inserted and committed in one transaction.
                pm.InsertObject(peDoc);
                pm.InsertObject(peDocVersion);
                pm.CurrentTransaction.Commit();
            }
            catch (Exception e)
            {
                // The error is shown to the user instead of thrown, and the caller sees false.
                MessageService.Instance.ShowError(e, StringResource.Instance.LIB_SVR_ADD_NEW_DOC_ERROR);
                return false;
            }
            finally
            {
                pm.Close();
            }


            return true;
        }

        /// <summary>
        /// Failures are shown to the user with the entity name, and false is returned instead of an
        /// exception.
        /// </summary>
        public bool UpdateEntityToLib(LibEntity entity)
        {
            try
            {
                pm.UpdateObject(entity);
                pm.CurrentTransaction.Commit();
            }
            catch (Exception e)
            {
                MessageService.Instance.ShowError(e, StringResource.Instance.LIB_SVR_UPDATE_ENTITY_ERROR, entity.Name);
                return false;
            }
            finally
            {
                pm.Close();
            }

            return true;
        }

        public bool UpdateDocToLib(PEDoc peDoc, PEDocVersion peDocVersion)
        {
            try
            {
                // The document row is updated in place, while the version is inserted as a new
                // row, so each update adds one more stored version.
                pm.UpdateObject(peDoc);
                pm.InsertObject(peDocVersion);
                pm.CurrentTransaction.Commit();
                pm.Close();
            }
            catch (Exception e)
            {
                MessageService.Instance.ShowError(e, StringResource.Instance.LIB_SVR_UPDATE_DOC_ERROR);
                return false;
            }
            finally
            {
                pm.Close();
            }

            return true;
        }

        /// <summary>
        /// Errors are shown to the user and not rethrown, so the caller cannot tell whether the
        /// delete succeeded.
        /// </summary>
        public void DeleteEntityFromLib(LibEntity entity) 
        {
            try
            {
                pm.DeleteObject(entity, true);
                pm.CurrentTransaction.Commit();
            }
            catch (Exception e)
            {
                
                MessageService.Instance.ShowError(e, StringResource.Instance.LIB_SVR_DELETE_ENTITY_ERROR);
            }
            finally
            {
                pm.Close();
            }
        }

        public bool SetDocDeletedStatus(PEDoc peDoc, PEDocVersion docDetail, bool isDelete)
        {
            string confirmMsg = StringResource.Instance.LIB_SVR_RESTORE_CONFLICT;

            // These column values are written to the document row.
            Hashtable paramTable = new Hashtable();
            paramTable.Add(PEDoc.COLUMN_NAME_IS_DELETED, isDelete);
            paramTable.Add(PEDoc.COLUMN_NAME_Folder_Path, peDoc.FolderPath);
            // A deleted document records when it went to the recycle bin.
            if (isDelete)
                paramTable.Add("RecycleTime", peDoc.RecycleTime = DateTime.Now);

            // Only IsDeleted is changed on the version rows.
            Hashtable versionParamTable = new Hashtable();
            versionParamTable.Add("IsDeleted", isDelete);

            // Name, type and parent ID pick out the document row and all of its version rows.
            Hashtable condHash = new Hashtable();
            condHash.Add("Name", peDoc.Name);
            condHash.Add("Type", peDoc.Type);
            condHash.Add("ParentID", peDoc.ParentId);

            try
            {
                // The in-memory flag is set before the existence check, so it stays changed even
                // when the user declines and false is returned.
                peDoc.IsDeleted = isDelete;
                // If a stored row with the same key already exists it is removed with its own
                // versions before the update; when restoring, the user must confirm first, and
                // declining returns false with nothing changed.
                if (IsDocExist(peDoc))
                {
                    if (!isDelete && !MessageService.Instance.AskQuestion(confirmMsg)) return false;
                    pm.DeleteObject(peDoc, true);
                }



                pm.UpdateObject(peDoc, paramTable, condHash);
                pm.UpdateObject(typeof(PEDocVersion), versionParamTable, condHash);
                pm.CurrentTransaction.Commit();
            }
            catch (Exception e)
            {
                MessageService.Instance.ShowError(e, StringResource.Instance.LIB_SVR_UPDATE_DOC_FAIL);
                return false;
            }
            finally
            {
                pm.Close();
            }

            return true;
        }

        /**
         * 在数据库中判断一个文档是否已经存在
         */
        private Boolean IsDocExist(PEDoc doc)
        {
            try
            {
                // This lookup closes the shared manager itself. The document counts as existing
                // whenever the lookup does not throw.
                doc = (PEDoc)pm.FindObjectByPrimaryKey(doc);
                pm.Close();
            }
            catch (Exception e)
            {
                // In the catch block, doc is still the parameter, because the assignment above
                // never ran.
                LogManager.Instance.GetLogger().Debug(this, "Document {0} did not be found", doc.Name + doc.Type);
                return false;
            }

            return true;
        }

        public void DeleteFolder(PEFolder peFolder)
        {
            // Only documents that are not marked deleted count as blocking children.
            string isDeleteCond = PEDoc.COLUMN_NAME_IS_DELETED + " = false";
            int numChildren = pm.QueryChildrenCount(peFolder, typeof(PEDoc), PEDoc.COL_NAME_NAME, isDeleteCond);
            // A folder that still holds live documents is refused before any database work starts.
            if (numChildren > 0)
                throw new LibServerException("Unable to delete folder '" + peFolder.Name + "' when there are children of it exists");

            try
            {
                pm.DeleteObject(peFolder, false);
                pm.CurrentTransaction.Commit();
                pm.Close();
            }
            catch (Exception e)
            {
                // The transaction is rolled back and the original exception is passed on to the
                // caller.
                pm.CurrentTransaction.Rollback();
                throw e;
            }
            finally
            {
                pm.Close();
            }
        }


        public void SetFolderDeletedStatus(PEFolder peFolder, bool isDelete)
        {
            // Turned off so that updates matching no rows, such as an empty subfolder, do not fail
            // the whole operation; the finally block turns it back on.
            pm.ThrowExceptionWhenNoDataUpdated = false;

            Hashtable paramTable = new Hashtable();
            paramTable.Add(PEDoc.COLUMN_NAME_IS_DELETED, isDelete);

            Hashtable condHash = new Hashtable();
            // The folder's own row is matched by ID, and its children are matched by parent ID in
            // parentConTable.
            condHash.Add(PEFolder.COL_NAME_ID, peFolder.ID);

            Hashtable parentConTable = new Hashtable();
            parentConTable.Add(PEDoc.COL_NAME_PARENT_ID, peFolder.ID);

            try
            {
                pm.UpdateObject(peFolder, paramTable, condHash);
                UpdateFolder(peFolder, paramTable, parentConTable);

                pm.CurrentTransaction.Commit();
            }
            catch (Exception e)
            {
                // Any failure is wrapped in LibServerException, and the commit is skipped.
                throw new LibServerException("Failed to update document status to be deleted", e);
            }
            finally
            {
                pm.Close();
                pm.ThrowExceptionWhenNoDataUpdated = true;
            }
        }

        /// <summary>
        /// Walks the folder tree depth first and applies paramTable with the parent-ID condition at
        /// each level. A project uses its first subfolder for the update, any other folder uses
        /// itself, and a folder's first document is used only when it has documents.
        /// </summary>
        private void UpdateFolder(PEFolder peFolder, Hashtable paramTable, Hashtable parentConTable)
        {
            if (peFolder.GetType().Equals(typeof(PEProject)))
            {
                if (peFolder.Folders.Count > 0)
                    pm.UpdateObject(peFolder.Folders[0], paramTable, parentConTable);
            }
            else
                pm.UpdateObject(peFolder, paramTable, parentConTable);

            if (peFolder.Docs.Length > 0)
                pm.UpdateObject(peFolder.Docs[0], paramTable, parentConTable);

            for (int i = 0; i < peFolder.Folders.Count; i++)
            {
                PEFolder child = (PEFolder)peFolder.Folders[i];
                // The condition table is shared across the whole recursion, so each child's ID is
                // written into it just before that child's call. For example, for children with
                // IDs 7 and 9, it holds 7 during the first recursive call and 9 during the second.
                parentConTable[PEDoc.COL_NAME_PARENT_ID] = child.ID;
                UpdateFolder(child, paramTable, parentConTable);
            }
        }

        /// <summary>
        /// 通过名字获取工程信息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public PEProject GetProject(string name)
        {
            SimplePersistenceManager pm = SimplePersistenceManager.Instance;
            // Single quotes are doubled to keep the value inside the SQL literal; for example, a'b
            // becomes Name = 'a''b'. A null name yields Name = ''.
            string condStr = " Name = '" + (name == null ? null : name.Replace("'", "''")) + "'";
            PEProject[] peProject = (PEProject[])pm.FindObjectsByCondition(condStr, typeof(PEProject));

            // Returns null when nothing matches; when several projects match, returns the first.
            if (peProject == null || peProject.Length == 0)
                return null;
            else
                return peProject[0];
        }

        /// <summary>
        /// 获取PEDoc所有的版本信息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public PEDocVersion[] GetAllVersionDocInfo(PEDoc entity)
        {
            SimplePersistenceManager pm = SimplePersistenceManager.Instance;
            // These eight columns are the ones requested for each version row found through the
            // document's foreign key.
            IList column = new ArrayList();
            column.Add("Name");
            column.Add("Type");
            column.Add("ParentID");
            column.Add("Version1");
            column.Add("Version2");
            column.Add("Length");
            column.Add("Comment");
            column.Add("CreateTime");
            return (PEDocVersion[])pm.FindObjectsByFK(entity, typeof(PEDocVersion), column);
        }

        public PEDocVersion GetDocDetail(PEDoc peDocInfo)
        {
            // Uses the version numbers currently stored on the document.
            return GetDocDetail(peDocInfo, peDocInfo.Version1, peDocInfo.Version2);
        }

        public PEDocVersion GetDocDetail(PEDoc peDoc, int majorVersion, int minorVersion)
        {
            SimplePersistenceManager pm = SimplePersistenceManager.Instance;
            // The query object holds the full key: name, type, both version numbers and parent ID.
            PEDocVersion queryDoc = new PEDocVersion();
            queryDoc.Name = peDoc.Name;
            queryDoc.Type = peDoc.Type;
            queryDoc.Version1 = majorVersion;
            queryDoc.Version2 = minorVersion;
            queryDoc.ParentID =
                peDoc.ParentId;

            try
            {
                queryDoc = (PEDocVersion)pm.FindObjectByPrimaryKey(queryDoc);
            }
            catch (Exception e)
            {
                // After a failed lookup the error is shown and execution continues, so the caller
                // gets back the query object that holds only the key fields.
                MessageService.Instance.ShowError(e, StringResource.Instance.LIB_SVR_RETRIEVE_DOC_DETAIL_FAIL, peDoc.Name, VersionUtil.toVersionString(majorVersion, minorVersion));
            }
            finally
            {
                pm.Close();
            }

            // Stored text is passed through DeFilter before it is returned, which reverses the
            // filtering applied to values kept in the database.
            queryDoc.Name = SqlValueFilter.Instance.DeFilter(queryDoc.Name);
            queryDoc.Type = SqlValueFilter.Instance.DeFilter(queryDoc.Type);
            queryDoc.ContentTxt = SqlValueFilter.Instance.DeFilter(queryDoc.ContentTxt);

            return queryDoc;
        }

        /// <summary>
        /// 获取被删除的文档
        /// </summary>
        /// <returns></returns>
        public PEDoc[] GetDeletedDocs()
        {
            SimplePersistenceManager pm = SimplePersistenceManager.Instance;
            PEDoc[] peDocs = null;

            string condStr = PEDoc.COLUMN_NAME_IS_DELETED + " = true ";
            try
            {
                // There is no catch block here, so a query failure reaches the caller after the
                // manager is closed.
                peDocs = (PEDoc[])pm.FindObjectsByCondition(condStr, typeof(PEDoc));
            }
            finally
            {
                pm.Close();
            }

            return peDocs;
        }
    }

    /// <summary>
    /// Thrown by AddEntityToLib, DeleteFolder and SetFolderDeletedStatus; the two-argument form
    /// keeps the underlying exception as the inner exception.
    /// </summary>
    public class LibServerException : Exception
    {
        public LibServerException(String message)
            : base(message)
        {
        }

        public LibServerException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}
