using System;

namespace CAD2VR.CADImport.Conversion.Events
{
    /// <summary>
    /// The Tesselation Event is raised when the tesselation has finished.
    /// </summary>
    public class TesselationFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// Get the number of finished tesselations.
        /// </summary>
        public int NumTesselated { get; protected set; }
        
        /// <summary>
        /// Return the reader with the tesselated assembly.
        /// </summary>
        public DataModel.SceneReader AssemblyReader { get; protected set; }
        
        /// <summary>
        /// Get the thrown exception in case something went wrong.
        /// </summary>
        public Exception ExceptionThrown { get; protected set; }
        
        /// <summary>
        /// True, if the tesselation was successfully executed.
        /// </summary>
        public bool Success { get; protected set; }

        /// <summary>
        /// Constructor for the tesselation finished eventargs.
        /// </summary>
        /// <param name="assemblyReader">Reader of the created assembly.</param>
        /// <param name="counter">Number of finished components.</param>
        /// <param name="exception">In case of an exception, transmit it here.</param>
        /// <param name="success">True, if the import was successful.</param>
        protected TesselationFinishedEventArgs(DataModel.SceneReader assemblyReader, int counter, Exception exception, bool success)
        {
            this.AssemblyReader = assemblyReader;
            this.NumTesselated = counter;
            this.ExceptionThrown = exception;
            this.Success = success;
        }
        /// <summary>
        /// A success carries the reader and no exception.
        /// </summary>
        internal static TesselationFinishedEventArgs CreateFinished(DataModel.SceneReader assemblyReader, int counter)
        {
            return new TesselationFinishedEventArgs(assemblyReader, counter, null, true);
        }

        /// <summary>
        /// A failure carries no reader, so AssemblyReader is null whenever Success is false.
        /// </summary>
        internal static TesselationFinishedEventArgs CreateFailed(int counter, Exception exception)
        {
            return new TesselationFinishedEventArgs(null, counter, exception, false);
        }
    }
}
