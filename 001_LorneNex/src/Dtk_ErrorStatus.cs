namespace LorneNex
{
    public static class Dtk_ErrorStatus
    {
        /// <summary>
        /// This is an extension method, so native status codes can be checked inline at the call.
        /// </summary>
        public static void Check(this DtkErrorStatus error)
        {
            // Only dtkNoError passes, and every other status throws with the code included.
            if(error != DtkErrorStatus.dtkNoError)
            {
                throw new Dtk_Exception(error);
            }
        }
    }
}
