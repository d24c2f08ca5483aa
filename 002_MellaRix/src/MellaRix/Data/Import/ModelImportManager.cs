/*
 * Imports a list of files into the scene as a coroutine on the Unity main thread. Each file is
 * read by a format importer, and its success or failure callback clears _fileReading, which the
 * coroutine polls before it moves to the next file. After all files are read, the scene file is
 * registered, Unity objects are created item by item, and the post-importer runs before success is
 * raised. Any failure logs the error, raises OnImportFailed, clears the environment and aborts,
 * and _isAborting then stops the remaining steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CAD2VR;
using CAD2VR.CADImport;
using CAD2VR.DataModel;
using CAD2VR.OBJImport;
using CAD2VR.UnityExport;
using MellaRix.Data.Export;
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using MellaRix.PostImport;
using UnityEngine;

namespace MellaRix.Data.Import
{
	public class ModelImportManager : ModelImportBase
	{
		/// <summary>
		/// Set by Abort and checked by the file loop, CreateObject, SceneFinished and the success
		/// callback; StartModelImport resets it.
		/// </summary>
		private bool _isAborting = false;
		public override IPostImporter PostImporter { get; set; }
		/// <summary>
		/// True while an importer is reading; ImportSingleFile polls it once per frame.
		/// </summary>
		private bool _fileReading = false;
		private string _currentFile;
		/// <summary>
		/// One-based number of the file being read, shown in the progress display; each successful
		/// read advances it.
		/// </summary>
		private int _fileStatusOfImport = 1;
		private List<string> _filePaths;
		private int _componentsTotal;
		private FileFormat _currentFormat;
		private Exception _exceptionThrown;
		private int _componentsFinished;
		private I3DImporter _currentImporter;
		private ImportProgress _importProgress;

		public override FileFormat CurrentFormat
		{
			get { return _currentFormat; }
		}


		public override List<string> ImportedFiles
		{
			get { return _filePaths; }
		}


		public override int NumberOfFiles
		{
			get { return _filePaths.Count; }
		}

		// Use this for initialization
		void Start()
		{
			// Creates the file list early so NumberOfFiles works before any import, and resets
			// _importedFiles whenever the environment is cleared.
			_filePaths = new List<string>();
			_importProgress = new ImportProgress();
			_importProgress.Initialize(this);
			ApplicationManager.Instance.OnEnvironmentCleared += Cleared;
		}

		/// <summary>
		/// Paths loaded into the current environment across runs; its count is passed to the
		/// post-importer.
		/// </summary>
		private List<string> _importedFiles = new List<string>();
		private void Cleared()
		{
			_importedFiles = new List<string>();
		}

		public override void StartModelImport(List<string> filePaths)
		{
			// Creates a default PostImporter on first use, so SceneFinished normally takes the
			// post-import path.
			if (PostImporter == null)
			{
				PostImporter = new PostImporter();
			}
			_fileStatusOfImport = 1;
			_filePaths = filePaths;
			OnImportStarted();
			_isAborting = false;
			_exceptionThrown = null;
			_componentsFinished = 0;
			// Without multiple-file loading, each run replaces the environment; with it, the new
			// paths join those already loaded.
			if (!UserPermissions.IsAddLoadМultipleFilesActive)
			{
				ApplicationManager.Instance.ClearEnvironment();
				_importedFiles = new List<string>();
			}
			_importedFiles.AddRange(filePaths);
			StartCoroutine(ImportFiles());
		}

		IEnumerator ImportFiles()
		{
			foreach (string filePath in _filePaths)
			{
				yield return ImportSingleFile(filePath);
				// A failed file has aborted the run: nothing of it is registered or built.
				if (_isAborting) yield break;
			}
			AddSceneFilepath();
			yield return StartCoroutine(CreateSceneComponents());
			SceneFinished();
		}

		private void AddSceneFilepath()
		{
			// Example: two files in this run give 2. One file, while a file is already in the
			// environment and multiple-file loading is on, also gives 2. In both cases a combined
			// scene file is created and registered instead of the single file, whose path
			// _currentFile still holds.
			int filesCount = _filePaths.Count;
			if (UserPermissions.IsFileInEnvironment && UserPermissions.IsAddLoadМultipleFilesActive)
			{
				filesCount++;
			}
			string sceneFilePath = ModelImportEnvironment.Instance.GetPath(_currentFile, _currentFormat, filesCount);
			if (filesCount == 1)
			{
				FileManager.Instance.OnCreateFile(_currentFile);
			}
			else
			{
				Debug.Log("There are multiple files.");
				if (!File.Exists(sceneFilePath))
				{
					File.Create(sceneFilePath).Close();
				}
				FileManager.Instance.OnCreateFile(sceneFilePath);
			}
			UpdateProgress(0f, LocalizationManager.Instance.Messages.PROGRESS_IMPORT_CREATE.Msg);
			// Cleared so later progress calls show no file name; the component count taken next is
			// the total for the object-creation progress.
			_currentFile = "";
			_componentsTotal = DataManager.Instance.GetReader().ComponentCount;
		}

		/// <summary>
		/// Reads the file at the currentFile path with the matching
		/// importer and waits until reading has finished.
		/// </summary>
		IEnumerator ImportSingleFile(string currentFile)
		{
			_currentFile = currentFile;
			_currentFormat = FileFormatUtility.GetFormat(_currentFile);
			_fileReading = true;
			SetImporter();
			// Both callbacks clear _fileReading, including when SetImporter rejects the file at
			// once, so a rejected file ends this wait immediately.
			while (_fileReading) { yield return null; }
			_componentsFinished++;
		}

		/// <summary>
		/// Creates the unity-specific objects for the scene items.
		/// </summary>
		/// <returns>The scene components.</returns> 
		IEnumerator CreateSceneComponents()
		{
			yield return DataManager.Instance.GetReader().DoInAssemblyCoroutine(CreateObject);
		}

		void CreateObject(IData data, IData parent)
		{
			// After an abort or the first caught exception, the remaining items are skipped, and
			// SceneFinished reports that exception.
			if (!_isAborting && _exceptionThrown == null)
			{
				try
				{
					UnityObjectManager.Instance.CreateObject(data, parent);
					_componentsFinished++;
					// Example: with _componentsTotal at 200 and _componentsFinished at 50, the
					// progress is 100f * 50 / 200 = 25 percent.
					UpdateProgress(100f * _componentsFinished / _componentsTotal, LocalizationManager.Instance.Messages.PROGRESS_IMPORT_CREATE.Msg);
				}
				catch (Exception e)
				{
					_exceptionThrown = e;
				}
			}
		}

		/// <summary>
		/// Completes the CAD import.
		/// </summary>
		void SceneFinished()
		{
			if (_isAborting)
			{
				ImportSingleFileFailed(new Exception("UnityExporter was aborted"));
				return;
			}

			if (_exceptionThrown != null)
			{
				ImportSingleFileFailed(_exceptionThrown);
				return;
			}

			ISceneScript sceneScript = UnityObjectManager.Instance.SceneRoot;

			// Cleared before post-import, so a later Abort returns at its null check and does not
			// abort a finished importer.
			_currentImporter = null;

			if (PostImporter != null)
			{
				UpdateProgress(100, LocalizationManager.Instance.Language == Localization.Languages.ENG ? "Post Processing..." : "Import abschließen...");
				PostImporter.Execute(this, sceneScript, PostImportFlag.ALL, _importedFiles.Count, EventImport(sceneScript));
			}
			else
			{
				OnImportSucceed(sceneScript);
			}
		}

		Action EventImport(ISceneScript scene)
		{
			IAssemblyTreeScript assembly = scene.Assemblies[0];
			// The post-importer calls this only when it is done, so success is raised after
			// post-processing.
			return () =>
			{
				OnImportSucceed(scene);
			};
		}

		/// <summary>
		/// Set the CAD importer according to the file.
		/// </summary>
		void SetImporter()
		{
			if (!FileFormatUtility.IsSupported(_currentFile))
			{
				ImportSingleFileFailed(new Exception("File format not supported by the license: " + _currentFile));
				return;
			}

			// XVR files start their progress at 33.33 percent, other formats at 0.
			if (_currentFormat == FileFormat.XVR)
			{
				UpdateProgress(33.33f, "Loading file...");
			}
			else
			{
				UpdateProgress(0f, "Parsing file...");
			}
			_currentImporter = CurrentFormatImporter.GetImporter(_currentFile, _currentFormat, ImportSingleFileSucceed, ImportSingleFileFailed);
		}

		#region Import single file callbacks
		private void ImportSingleFileSucceed(ISceneReader obj)
		{
			_fileReading = false;
			_fileStatusOfImport++;
			if (_isAborting)
			{
				ImportSingleFileFailed(new Exception("Import aborted"));
				return;
			}
			// A read that leaves the shared reader with zero components fails the whole run as an
			// empty scene.
			if (DataManager.Instance.GetReader().ComponentCount == 0)
			{
				ImportSingleFileFailed(new Exception("Empty Scene"));
			}
		}

		private void ImportSingleFileFailed(Exception exception)
		{
			// Clearing _fileReading first releases the wait loop whether or not the importer
			// finished.
			_fileReading = false;
			CCLogger.LogError("Import failed.");
			CCLogger.LogError(exception);
			OnImportFailed(exception);
			ApplicationManager.Instance.ClearEnvironment();
			Abort();
		}
		#endregion

		#region Update progress

		public override void UpdateProgress(float percent, string statusTopline)
		{
			// Passes the file name, the total file count, the one-based current file number, the
			// percent and the status to the progress display.
			_importProgress.UpdateProgress(IOUtility.GetFileName(_currentFile), _filePaths.Count, _fileStatusOfImport, percent, statusTopline);
		}


		#endregion

		#region Abort
		public override void Abort()
		{
			_isAborting = true;
			if (_currentImporter == null)
			{
				return;
			}
			UpdateProgress(100f, LocalizationManager.Instance.Messages.PROGRESS_GENERAL_ABORT.Msg);
			// The local copy survives the field being set to null below, and the thread lets this
			// call return without waiting for the importer to stop.
			I3DImporter importer = _currentImporter;
			(new System.Threading.Thread(() =>
			{
				if (importer != null)
				{
					importer.Abort();
				}
			})).Start();
			// Setting the field to null before the next call ends the recursion:
			// ImportSingleFileFailed calls Abort again, and Abort now returns at the null check.
			_currentImporter = null;
			ImportSingleFileFailed(new Exception("CAD Import aborted by the user"));
		}
		#endregion
	}
}
