/*
 * Supplies the user-facing message and dialog texts as public string fields, each starting from an
 * English default written in its initializer. The private constructor replaces most fields with
 * ResourceService.Instance.GetString(key, current value), using the field's own name as the key
 * and the English default as the fallback. Other code reaches the texts through the static
 * Instance property, which builds the one object on first use and then returns it unchanged. Texts
 * holding {0} or {1} are completed by the caller, as LibServer does when it passes them to
 * MessageService.ShowError with extra arguments.
 */
using System;
using System.Text;

using Framework.Core.Services.Resources;

namespace MiroLio.Main.Resource
{
    /// <summary>
    /// 处理界面上所有的字符常量
    /// </summary>
    public class StringResource
    {
        #region 提示信息
        /// <summary>
        /// These fields are public and mutable, so any caller can overwrite a localized text for
        /// the whole application.
        /// </summary>
        public string CREATE_PROJECT_DIALOG_TITLE = "New Project";
        public string CREATE_PROJECT_DIALOG_MSG = "Please specify a name for new project!";
        /// <summary>
        /// Texts with {0} or {1} are format strings filled in by the caller; translations must keep
        /// the same placeholders or formatting will fail or drop values.
        /// </summary>
        public string COMMIT_FOLDER_ERROR = "Failed to commit Folder {0}";
        /// <summary>
        /// Empty default, so if no resource supplies this key the message shown is empty.
        /// </summary>
        public string COMMIT_FILE_ERROR = "Failed to commit file";
        /// <summary>
        /// This status text and the prefix below have no lookup in the constructor, so they start
        /// as the English text written here and change only if a caller assigns them.
        /// </summary>
        public string COMMIT_FILE_STATUS_ON_BAR = "Commit files";
        /// <summary>
        /// Texts without placeholders, such as this one, are used as prefixes and have the item
        /// name appended by the caller.
        /// </summary>
        public string COMMIT_FOLDER_STATUS_ON_BAR = "Commiting folder: ";

        //Delete related
        public string DELETE_ERROR_NO_FOLDER_IN_LIB = "Thers is no folders exist in library can be deleted";
        /// <summary>
        /// The single quotes around {0} are part of the text, so callers pass the bare folder name;
        /// the next message works the same way.
        /// </summary>
        public string DELETE_ERROR_SUB_FOLDER_EXIST = "Folder '{0}' can not be deleted when child folder exist";
        public string DELETE_ERROR_DOC_EXIST = "Folder '{0}' can not be deleted when documents of it exist";
        public string DELETE_CONFIRM_FOLDER_DELETION = "This will remove selected project or folder to Recycle, are you sure to preceed?";
        public string DELETE_CONFIRM_DOC_DELETION = "This will remove selected documents to Recycle, are you sure to preceed?";
        public string DELETE_FAIL = "Failed to delete project or folder {0}";
        /// <summary>
        /// The title and the confirmation below are looked up under separate keys, so a resource
        /// file can translate one and leave the other in English.
        /// </summary>
        public string PURGE_TITLE = "Purge";
        public string PURGE_CONFIRM = "This will remove document permanently, are you sure?";

        public string RETRIEVE_CONFIRM = "This will override your local file, continue?";
        public string DIALOG_VERSION_CHOOSE_2_RETRIEVE = "Select version of document you want retrieve";
        public string SET_WORKING_FOLDER_ERROR_TITLE = "Set working folder";
        public string SET_WORKING_FOLDER_ERROR_MSG = "Failed to set working folder for project: {0}";

        //Comparision related
        public string COMPARE_CONFIRM_LARGE_FILE = "The file you selected to compare is too large, are you sure to continue? This may cause {0} no response";
        /// <summary>
        /// Unlike the large-file question above, this text takes no argument, and String.Format
        /// ignores any extra values passed with it.
        /// </summary>
        public string COMPARE_CONFIRM_UNKNOWN_FILE = "This is an unkown text file, are you sure to compare?";
        public string DIALOG_VERSION_CHOOSE_2_COMPARE = "Select version of document you want to compare";

        //Folder tree related
        public string TREE_FOLDER_NODE_NO_CONTEXT_PATH = "No context path specified!";

        public string TREE_SYNC_FOLDER_STATUS_ON_BAR = "Synchronized folder : {0}";
        public string TREE_REFRESH_NO_FILES_FOUND = "No files found in directory: {0}";
        /// <summary>
        /// With String.Format and an id of 42 this gives "Invalid project ID '42'", since the
        /// quotes belong to the text.
        /// </summary>
        public string TREE_PROJECT_INVALID_ID = "Invalid project ID '{0}'";
        /// <summary>
        /// Ends in a colon and space so the project name can be appended directly; a translated
        /// value needs the same trailing separator to read correctly.
        /// </summary>
        public string TREE_PROJECT_FAILED_TO_SAVE = "Failed to save project: ";
        public string TREE_PROJECT_WORKING_FOLDER_NOT_MAP = "Working directory has not been mapped yet, please do it first";
        public string TREE_PROJECT_WORKING_FOLDER_MISSING = "Working directory has missing, please set another directory";

        /// <summary>
        /// The left title names the working-directory copy and the right title the library copy, so
        /// swapping their texts would mislabel which side of a comparison is local.
        /// </summary>
        public string COMPARISON_LEFT_TITLE = "File in directory";
        public string COMPARISON_RIGHT_TITLE = "File in library";
        public string HELP_NO_HELP_AVAILABE = "Sorry, no help document available now";
        #endregion

        //LibServer Related
        public string LIB_SVR_ADD_NEW_DOC_ERROR = "Add new document to library failed!";
        /// <summary>
        /// LibServer.UpdateEntityToLib passes the entity's name to ShowError with this text, so {0}
        /// receives that name, for example "Update entity Docs to DB failed!" for an entity named
        /// Docs.
        /// </summary>
        public string LIB_SVR_UPDATE_ENTITY_ERROR = "Update entity {0} to DB failed!";
        public string LIB_SVR_UPDATE_DOC_ERROR = "Update document to library failed!";
        /// <summary>
        /// LibServer.DeleteEntityFromLib shows this text and passes no extra argument, so there is
        /// nothing for a placeholder to receive.
        /// </summary>
        public string LIB_SVR_DELETE_ENTITY_ERROR = "Delete entity from DB failed!";
        /// <summary>
        /// LibServer.SetDocDeletedStatus asks this as a question when restoring a document whose
        /// key already has a stored row; a negative answer makes the restore return false with
        /// nothing changed.
        /// </summary>
        public String LIB_SVR_RESTORE_CONFLICT = "You have already commited a new document with same name, are you sure to restore with the old document";
        /// <summary>
        /// Shown by SetDocDeletedStatus when any step of its delete or restore update throws, after
        /// which that method returns false.
        /// </summary>
        public String LIB_SVR_UPDATE_DOC_FAIL = "Failed to update document to library!";

        /// <summary>
        /// Filled with the document name and a version string, e.g. "\"a.txt\" (V1.2)" when major
        /// is 1 and minor is 2.
        /// </summary>
        public String LIB_SVR_RETRIEVE_DOC_DETAIL_FAIL = "Failed to retrieve detail content of this document: \"{0}\" (V{1})";

        //DocManager related
        public string DOC_MANAGER_PARENT_FOLDER_INVALID = "Parent folder is invalid: null";
        /// <summary>
        /// The quotes around {0} are in the text itself, so the caller supplies only the file name.
        /// </summary>
        public string DOC_MANAGER_PARENT_FOLDER_NOT_COMMITED = "Error occoured when commit file '{0}', whose parent folder hasn't been commited yet";
        public string DOC_MANAGER_INVALID_DOC_VERSION = "Invalid major or minor version of file specified: {0}";
        public string DOC_MANAGER_DELETE_NOT_COMMITED_DOC = "The file '{0}' has not been commited to library yet";
        public string DOC_MANAGER_DELETE_DOC_FAIL = "Failed to delete file: {0}";
        public string DOC_MANAGER_RESTORE_DOC_FAIL = "Failed to restore file: {0}";
        public string DOC_MANAGER_PURGE_DOC_FAIL = "Failed to purge file: {0}";

        //TreeManager related
        public string TREE_MANAGER_COMMIT_FOLDER = "Commit folder: ";

        /// <summary>
        /// Written with "(0)" rather than "{0}", so formatting inserts nothing here; a translation
        /// must keep this exact text for the message to read the same.
        /// </summary>
        public string TREE_MANAGER_RESTROE_FOLDER_FAIL = "Failed to restore folder: (0)";

        /// <summary>
        /// The single instance is created lazily on first access with no locking, so every string
        /// below is resolved once and then cached for the rest of the process.
        /// </summary>
        private static StringResource stringResource = null;

        /// <summary>
        /// Construction calls ResourceService.Instance for each key, so that service must be usable
        /// before the first text is read; if the constructor throws, the field stays null and the
        /// next access tries again.
        /// </summary>
        public static StringResource Instance
        {
            get
            {
                // The first caller pays for every resource lookup in the constructor, and a
                // language change after this point is not picked up by any field.
                if (stringResource == null) stringResource = new StringResource();
                // Every later call returns this same object, so a value one caller assigns to a
                // public field is what all other callers read.
                return stringResource;
            }
        }

        /**
         * Private Cons
         */
        private StringResource()
        {
            //Window title
            CREATE_PROJECT_DIALOG_TITLE = ResourceService.Instance.GetString("CREATE_PROJECT_DIALOG_TITLE", CREATE_PROJECT_DIALOG_TITLE);

            // Each call passes the field's present value as the fallback; field initializers run
            // before the constructor body, so that value is still the English default written on
            // the field.
            CREATE_PROJECT_DIALOG_MSG = ResourceService.Instance.GetString("CREATE_PROJECT_DIALOG_MSG", CREATE_PROJECT_DIALOG_MSG);

            // The key strings repeat the field names character for character, so renaming a field
            // leaves the resource entry it reads unchanged unless the key here is edited too.
            COMMIT_FOLDER_ERROR = ResourceService.Instance.GetString("COMMIT_FOLDER_ERROR", COMMIT_FOLDER_ERROR);
            COMMIT_FILE_ERROR = ResourceService.Instance.GetString("COMMIT_FILE_ERROR", COMMIT_FILE_ERROR);

            //Delete related
            DELETE_ERROR_NO_FOLDER_IN_LIB = ResourceService.Instance.GetString("DELETE_ERROR_NO_FOLDER_IN_LIB", DELETE_ERROR_NO_FOLDER_IN_LIB);
            // Each line reads and writes only its own field, so the order of these assignments
            // does not affect the result.
            DELETE_ERROR_SUB_FOLDER_EXIST = ResourceService.Instance.GetString("DELETE_ERROR_SUB_FOLDER_EXIST", DELETE_ERROR_SUB_FOLDER_EXIST);
            DELETE_ERROR_DOC_EXIST = ResourceService.Instance.GetString("DELETE_ERROR_DOC_EXIST", DELETE_ERROR_DOC_EXIST);
            DELETE_CONFIRM_FOLDER_DELETION = ResourceService.Instance.GetString("DELETE_CONFIRM_FOLDER_DELETION", DELETE_CONFIRM_FOLDER_DELETION);
            DELETE_CONFIRM_DOC_DELETION = ResourceService.Instance.GetString("DELETE_CONFIRM_DOC_DELETION", DELETE_CONFIRM_DOC_DELETION);
            DELETE_FAIL = ResourceService.Instance.GetString("DELETE_FAIL", DELETE_FAIL);

            PURGE_TITLE = ResourceService.Instance.GetString("PURGE_TITLE", PURGE_TITLE);
            PURGE_CONFIRM = ResourceService.Instance.GetString("PURGE_CONFIRM", PURGE_CONFIRM);

            RETRIEVE_CONFIRM = ResourceService.Instance.GetString("RETRIEVE_CONFIRM", RETRIEVE_CONFIRM);
            DIALOG_VERSION_CHOOSE_2_RETRIEVE = ResourceService.Instance.GetString("DIALOG_VERSION_CHOOSE_2_RETRIEVE", DIALOG_VERSION_CHOOSE_2_RETRIEVE);


            SET_WORKING_FOLDER_ERROR_TITLE = ResourceService.Instance.GetString("SET_WORKING_FOLDER_ERROR_TITLE", SET_WORKING_FOLDER_ERROR_TITLE);
            SET_WORKING_FOLDER_ERROR_MSG = ResourceService.Instance.GetString("SET_WORKING_FOLDER_ERROR_MSG", SET_WORKING_FOLDER_ERROR_MSG);

            //Comparision related
            COMPARE_CONFIRM_LARGE_FILE = ResourceService.Instance.GetString("COMPARE_CONFIRM_LARGE_FILE", COMPARE_CONFIRM_LARGE_FILE);
            COMPARE_CONFIRM_UNKNOWN_FILE = ResourceService.Instance.GetString("COMPARE_CONFIRM_UNKNOWN_FILE", COMPARE_CONFIRM_UNKNOWN_FILE);
            DIALOG_VERSION_CHOOSE_2_COMPARE = ResourceService.Instance.GetString("DIALOG_VERSION_CHOOSE_2_COMPARE", DIALOG_VERSION_CHOOSE_2_COMPARE);

            //Folder tree related
            TREE_FOLDER_NODE_NO_CONTEXT_PATH = ResourceService.Instance.GetString("TREE_FOLDER_NODE_NO_CONTEXT_PATH", TREE_FOLDER_NODE_NO_CONTEXT_PATH);

            TREE_SYNC_FOLDER_STATUS_ON_BAR = ResourceService.Instance.GetString("TREE_SYNC_FOLDER_STATUS_ON_BAR", TREE_SYNC_FOLDER_STATUS_ON_BAR);
            TREE_REFRESH_NO_FILES_FOUND = ResourceService.Instance.GetString("TREE_REFRESH_NO_FILES_FOUND", TREE_REFRESH_NO_FILES_FOUND);
            TREE_PROJECT_INVALID_ID = ResourceService.Instance.GetString("TREE_PROJECT_INVALID_ID", TREE_PROJECT_INVALID_ID);
            TREE_PROJECT_FAILED_TO_SAVE = ResourceService.Instance.GetString("TREE_PROJECT_FAILED_TO_SAVE", TREE_PROJECT_FAILED_TO_SAVE);
            TREE_PROJECT_WORKING_FOLDER_NOT_MAP = ResourceService.Instance.GetString("TREE_PROJECT_WORKING_FOLDER_NOT_MAP", TREE_PROJECT_WORKING_FOLDER_NOT_MAP);
            
            TREE_PROJECT_WORKING_FOLDER_MISSING=ResourceService.Instance.GetString("TREE_PROJECT_WORKING_FOLDER_MISSING", TREE_PROJECT_WORKING_FOLDER_MISSING);
            COMPARISON_LEFT_TITLE = ResourceService.Instance.GetString("COMPARISON_LEFT_TITLE", COMPARISON_LEFT_TITLE);
            COMPARISON_RIGHT_TITLE = ResourceService.Instance.GetString("COMPARISON_RIGHT_TITLE", COMPARISON_RIGHT_TITLE);

            HELP_NO_HELP_AVAILABE = ResourceService.Instance.GetString("HELP_NO_HELP_AVAILABE", HELP_NO_HELP_AVAILABE);

            LIB_SVR_ADD_NEW_DOC_ERROR = ResourceService.Instance.GetString("LIB_SVR_ADD_NEW_DOC_ERROR", LIB_SVR_ADD_NEW_DOC_ERROR);
            LIB_SVR_UPDATE_ENTITY_ERROR = ResourceService.Instance.GetString("LIB_SVR_UPDATE_ENTITY_ERROR", LIB_SVR_UPDATE_ENTITY_ERROR);
            LIB_SVR_UPDATE_DOC_ERROR = ResourceService.Instance.GetString("LIB_SVR_UPDATE_DOC_ERROR", LIB_SVR_UPDATE_DOC_ERROR);
            LIB_SVR_DELETE_ENTITY_ERROR = ResourceService.Instance.GetString("LIB_SVR_DELETE_ENTITY_ERROR", LIB_SVR_DELETE_ENTITY_ERROR);
            LIB_SVR_RESTORE_CONFLICT = ResourceService.Instance.GetString("LIB_SVR_RESTORE_CONFLICT", LIB_SVR_RESTORE_CONFLICT);
            LIB_SVR_UPDATE_DOC_FAIL = ResourceService.Instance.GetString("LIB_SVR_UPDATE_DOC_FAIL", LIB_SVR_UPDATE_DOC_FAIL);
            // The value read here needs both {0} and {1}, because LibServer.GetDocDetail supplies
            // the document name and the text from VersionUtil.toVersionString for them.
            LIB_SVR_RETRIEVE_DOC_DETAIL_FAIL = ResourceService.Instance.GetString("LIB_SVR_RETRIEVE_DOC_DETAIL_FAIL", LIB_SVR_RETRIEVE_DOC_DETAIL_FAIL);

            DOC_MANAGER_PARENT_FOLDER_INVALID = ResourceService.Instance.GetString("DOC_MANAGER_PARENT_FOLDER_INVALID", DOC_MANAGER_PARENT_FOLDER_INVALID);
            DOC_MANAGER_PARENT_FOLDER_NOT_COMMITED = ResourceService.Instance.GetString("DOC_MANAGER_PARENT_FOLDER_NOT_COMMITED", DOC_MANAGER_PARENT_FOLDER_NOT_COMMITED);
            DOC_MANAGER_INVALID_DOC_VERSION = ResourceService.Instance.GetString("DOC_MANAGER_INVALID_DOC_VERSION", DOC_MANAGER_INVALID_DOC_VERSION);
            DOC_MANAGER_DELETE_NOT_COMMITED_DOC = ResourceService.Instance.GetString("DOC_MANAGER_DELETE_NOT_COMMITED_DOC", DOC_MANAGER_DELETE_NOT_COMMITED_DOC);

            DOC_MANAGER_DELETE_DOC_FAIL = ResourceService.Instance.GetString("DOC_MANAGER_DELETE_DOC_FAIL", DOC_MANAGER_DELETE_DOC_FAIL);
            DOC_MANAGER_RESTORE_DOC_FAIL = ResourceService.Instance.GetString("DOC_MANAGER_RESTORE_DOC_FAIL", DOC_MANAGER_RESTORE_DOC_FAIL);
            DOC_MANAGER_PURGE_DOC_FAIL = ResourceService.Instance.GetString("DOC_MANAGER_PURGE_DOC_FAIL", DOC_MANAGER_PURGE_DOC_FAIL);

            TREE_MANAGER_COMMIT_FOLDER = ResourceService.Instance.GetString("TREE_MANAGER_COMMIT_FOLDER", TREE_MANAGER_COMMIT_FOLDER);

            // This lookup uses the key exactly as spelled here, so a resource entry must use the
            // same spelling to replace the "(0)" default.
            TREE_MANAGER_RESTROE_FOLDER_FAIL = ResourceService.Instance.GetString("TREE_MANAGER_RESTROE_FOLDER_FAIL", TREE_MANAGER_RESTROE_FOLDER_FAIL);
        }
    }
}
