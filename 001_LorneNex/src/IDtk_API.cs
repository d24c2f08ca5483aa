/*
 * Declares the calls that open a document, read a component as a node tree or as graphical data,
 * end components and documents, and set the config file, log file and schema directory.
 */
namespace LorneNex
{
	public interface IDtk_API : IPInvokeWrapper, System.IDisposable {
		void EndComponent(IDtk_Component component);
		void EndDocument(IDtk_MainDoc doc);
		void LoadConfigFile(string configFilePath);
		IDtk_MainDoc OpenDocument(string filename);
		IDtk_Node ReadComponent(IDtk_Component component);
		IDtk_GraphicalData ReadComponentGraphic(IDtk_Component component);
		void SetLogFile(string logFilePath);
		void SetSchemaDir(string schemaDir);
	}
}
