/*
 * Lets the user pick a single file or a whole folder through Android's Storage Access Framework
 * and copies the chosen content into the local CAD directory. OpenFilePicker and OpenFolderPicker
 * launch the system picker and raise OnSAFOpen. The choice comes back as a URI string through
 * OnFilePicked or OnFolderPicked, which look up display names with content-resolver queries and
 * write bytes read by a Java-side readBytesFromUri method. Folders are walked depth first, and
 * their subfolders are recreated locally. Every resolver and picker call goes through
 * unityActivity, so it must hold the Unity activity before any of them run.
 */
using System;
using System.IO;
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Android
{
    public class SAFPicker : MonoBehaviour
    {
        #region Values

        private AndroidJavaObject unityActivity;
        /// <summary>
        /// Request codes passed to startActivityForResult; they tell the two picker launches apart.
        /// </summary>
        private const int REQUEST_CODE_OPEN_FOLDER = 1001;
        private const int FILE_PICKER_REQUEST_CODE = 1002;

        /// <summary>
        /// Initialized to empty delegates, so raising them never hits a null delegate when nothing
        /// is subscribed.
        /// </summary>
        public Action OnSAFOpen = () => { };
        public Action OnSAFClosed = () => { };

        #endregion

        #region Unity Functions

        private void Awake()
        {
        }

        #endregion
        
        #region Methods

        private void SAFOpen()
        {
            Singleton<MainMenuManager>.Instance.MainMenuVR.Screen.ClosePages();
        }

        /// <summary>
        /// Reopens the data-import page and, only when that page is active afterwards, also opens
        /// its file browser.
        /// </summary>
        private void SAFClosed()
        {
            Singleton<MainMenuManager>.Instance.MainMenuVR.Screen.OpenPage(ScreenPages.DataImport);

            DataImport dataImport = Singleton<MainMenuManager>.Instance.MainMenuVR.Screen.GetPage(ScreenPages.DataImport) as DataImport;
            if (dataImport.IsActive)
            {
                dataImport.OpenFileBrowser();
            }
        }
        
        public void OnSAFResultReceived()
        {
            
        }
        
        /// <summary>
        /// Send the offer to open the folder using Storage Access Framework.
        /// For newer android version.
        /// </summary>
        public void OpenFolderPicker()
        {
            using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.OPEN_DOCUMENT_TREE"))
            {
                unityActivity.Call("startActivityForResult", intent, REQUEST_CODE_OPEN_FOLDER);
                // Raised right after the picker is launched, before the user has chosen anything.
                OnSAFOpen();
            }
        }

        /// <summary>
        /// Send the offer to open the file using Storage Access Framework.
        /// For android version 29.
        /// </summary>
        public void OpenFilePicker()
        {
            using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.OPEN_DOCUMENT"))
            {
                intent.Call<AndroidJavaObject>("setType", "*/*");
                intent.Call<AndroidJavaObject>("addCategory", "android.intent.category.OPENABLE");
                unityActivity.Call("startActivityForResult", intent, FILE_PICKER_REQUEST_CODE);
                OnSAFOpen();
            }
        }

        /// <summary>
        /// Static and independent of unityActivity: it fetches the current activity itself and
        /// calls that activity's readBytesFromUri method. Any exception, including a missing Java
        /// method, is logged and turned into null.
        /// </summary>
        public static byte[] ReadBytesFromUri(string uri)
        {
            try
            {
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    return currentActivity.Call<byte[]>("readBytesFromUri", uri);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Error reading bytes from URI: " + e.Message);
                return null;
            }
        }

        public void OnFilePicked(string uri)
        {
            // GetFileNameFromUri also raises OnSAFClosed when its query succeeds, so listeners
            // hear of the close before the bytes are copied.
            string fileName = GetFileNameFromUri(uri);

            if (string.IsNullOrEmpty(fileName))
            {
                Debug.LogError("Failed to get file name.");
                return;
            }

            // Example: a picked document named part.step is written to CADDirectory/part.step,
            // replacing any file with that name.
            string fullPath = Path.Combine(IOUtility.CADDirectory, fileName);
            ReadBytesFromFile(uri, fullPath);
        }
        
        /// <summary>
        /// Receive permission and load the folder using Storage Access Framework.
        /// For newer android version.
        /// </summary>
        /// <param name="uri">Accepted folder pathway.</param>
        public void OnFolderPicked(string uri)
        {
            using (AndroidJavaObject contentResolver = unityActivity.Call<AndroidJavaObject>("getContentResolver"))
            using (AndroidJavaClass documentsContract = new AndroidJavaClass("android.provider.DocumentsContract"))
            {
                AndroidJavaObject treeUri = AndroidJavaObjectFromString(uri);
                // The root document id is the starting point of the recursive walk.
                string rootDocumentId = GetDocumentId(uri);

                // Import for a folder to a path with the same name.
                string folderName = GetDisplayNameFromTreeUri(uri);
                // The local folder takes the picked folder's display name;
                // Directory.CreateDirectory does nothing if the folder already exists.
                string folderPath = Path.Combine(IOUtility.CADDirectory, folderName);
                Directory.CreateDirectory(folderPath);
                
                Debug.LogError("OnFolderPicked = " + uri);
                
                // Initiating an iteration of files and folders.
                ReadFolderRecursively(contentResolver, documentsContract, treeUri, rootDocumentId, folderPath);

                // Raised only after the whole tree has been copied, because the recursion runs
                // synchronously.
                OnSAFClosed();
            }
        }
        
        /// <summary>
        /// Get the name of the folder using the Storage Access Framework. For Android R.
        /// </summary>
        /// <param name="uri">Folder path.</param>
        /// <returns>Folder name.</returns>
        private string GetDisplayNameFromTreeUri(string uri)
        {
            using (AndroidJavaObject contentResolver = unityActivity.Call<AndroidJavaObject>("getContentResolver"))
            using (AndroidJavaClass documentsContract = new AndroidJavaClass("android.provider.DocumentsContract"))
            {
                AndroidJavaObject treeUri = AndroidJavaObjectFromString(uri);
                string documentId = GetDocumentId(uri);

                // Building a URI for a specific document.
                AndroidJavaObject documentUri = documentsContract.CallStatic<AndroidJavaObject>(
                    "buildDocumentUriUsingTree", treeUri, documentId);

                // Query to get file data.
                string[] projection = new string[] { "_display_name" }; // Column with the name of the folder
                // Only the display-name column is requested for the single document URI.
                AndroidJavaObject cursor = contentResolver.Call<AndroidJavaObject>(
                    "query", documentUri, projection, null, null, null);

                if (cursor != null)
                {
                    int nameIndex = cursor.Call<int>("getColumnIndex", "_display_name");

                    // Move the cursor to the first row and receive name.
                    string displayName = cursor.Call<bool>("moveToFirst") ? cursor.Call<string>("getString", nameIndex) : "UnnamedFolder";
                    cursor.Call("close");

                    return displayName;
                }
            }

            // Reached when the query returns no cursor; a cursor with no rows gives the same name
            // through the moveToFirst branch above.
            return "UnnamedFolder"; // Folders by default.
        }
        
        /// <summary>
        /// Method for iterating over files in a folder.
        /// </summary>
        private void ReadFolderRecursively(AndroidJavaObject contentResolver, AndroidJavaClass documentsContract, 
            AndroidJavaObject treeUri, string parentDocumentId, string localPath)
        {
            // Children URI of the given parent; on the first call the parent is the tree root, and
            // deeper calls pass a subfolder's document id.
            AndroidJavaObject documentUri = documentsContract.CallStatic<AndroidJavaObject>(
                "buildChildDocumentsUriUsingTree", treeUri, parentDocumentId);
            
            // A null projection asks for all columns, so the name, id and MIME type can all be
            // looked up below.
            using (AndroidJavaObject cursor = contentResolver.Call<AndroidJavaObject>(
                "query", documentUri, null, null, null, null))
            {
                if (cursor == null) return;
            
                int nameIndex = cursor.Call<int>("getColumnIndex", "_display_name");
                int docIdIndex = cursor.Call<int>("getColumnIndex", "document_id");
                int mimeTypeIndex = cursor.Call<int>("getColumnIndex", "mime_type");
            
                while (cursor.Call<bool>("moveToNext"))
                {
                    string fileName = cursor.Call<string>("getString", nameIndex);
                    string docId = cursor.Call<string>("getString", docIdIndex);
                    string mimeType = cursor.Call<string>("getString", mimeTypeIndex);
                
                    // Rows without a name or id are skipped instead of stopping the walk.
                    if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(docId)) continue;
                
                    string docUri = documentsContract.CallStatic<AndroidJavaObject>(
                        "buildDocumentUriUsingTree", treeUri, docId).Call<string>("toString");
                
                    // The local path mirrors the picked tree; for example, sub/a.obj under the
                    // picked folder becomes folderPath/sub/a.obj.
                    string fullPath = Path.Combine(localPath, fileName);
                
                    // Checking if it is a directory.
                    if (mimeType == "vnd.android.document/directory")
                    {
                        Directory.CreateDirectory(fullPath);
                        // Depth first: a subfolder is copied completely before the loop moves on
                        // to the next sibling.
                        ReadFolderRecursively(contentResolver, documentsContract, treeUri, docId, fullPath);
                    }
                    else
                    {
                        // Reading and saving the file.
                        ReadBytesFromFile(docUri, fullPath);
                    }
                }
            
                cursor.Call("close");
            }
        }

        /// <summary>
        /// Returns false for an empty URI or when no bytes could be read; File.WriteAllBytes
        /// overwrites an existing file and needs the target folder to exist already.
        /// </summary>
        private bool ReadBytesFromFile(string uri, string fullPath)
        {
            if (string.IsNullOrEmpty(uri)) return false;
            
            // Reading bytes from the selected file.
            byte[] bytes = ReadBytesFromUri(uri);
            
            if (bytes != null)
            {
                // Saving the file to the desired location.
                File.WriteAllBytes(fullPath, bytes);
                Debug.Log("The file was successfully saved to: " + fullPath);
                return true;
            }
            Debug.LogError("Failed to read bytes from URI.");
            return false;
        }

        /// <summary>
        /// Receiving the file name and extension.
        /// </summary>
        /// <param name="uri">The path to the folder.</param>
        /// <returns>Name.</returns>
        private string GetFileNameFromUri(string uri)
        {
            using (AndroidJavaObject contentResolver = unityActivity.Call<AndroidJavaObject>("getContentResolver"))
            {
                AndroidJavaObject urijava = AndroidJavaObjectFromString(uri);
                // A null projection queries all columns; only the first row's display name is
                // read.
                AndroidJavaObject cursor = contentResolver.Call<AndroidJavaObject>("query", urijava, null, null, null, null);

                if (cursor != null)
                {
                    string fileName = null;

                    if (cursor.Call<bool>("moveToFirst"))
                    {
                        int nameIndex = cursor.Call<int>("getColumnIndex", "_display_name");

                        // getColumnIndex returns -1 when the provider has no display-name column,
                        // which leaves the name null.
                        if (nameIndex != -1)
                        {
                            fileName = cursor.Call<string>("getString", nameIndex);
                        }
                    }

                    cursor.Call("close");
                    
                    // This lookup also raises OnSAFClosed, so every successful query signals that
                    // the picker has closed.
                    OnSAFClosed();
                    
                    return fileName;
                }
            }

            // A null result from a failed query makes OnFilePicked log an error and stop.
            return null;
        }

        /// <summary>
        /// Returns the doc ID for a tree URI.
        /// </summary>
        /// <param name="uri">Document URI.</param>
        private string GetDocumentId(string uri)
        {
            using (AndroidJavaClass documentsContract = new AndroidJavaClass("android.provider.DocumentsContract"))
            {
                // getTreeDocumentId expects a tree URI, as returned by the folder picker.
                return documentsContract.CallStatic<string>("getTreeDocumentId", AndroidJavaObjectFromString(uri));
            }
        }
        
        private AndroidJavaObject AndroidJavaObjectFromString(string uri)
        {
            using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
            {
                // Wraps the string in the android.net.Uri object that the Java methods expect.
                return uriClass.CallStatic<AndroidJavaObject>("parse", uri);
            }
        }
        #endregion
    }
}
