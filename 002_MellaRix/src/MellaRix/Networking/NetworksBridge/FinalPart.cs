/*
 * Holds the end-of-transfer ID, -2 by default, which is the number the receiver treats as end of
 * file.
 */
namespace MellaRix.Networking.NetworksBridge
{
    public struct FinalPart 
    {
        public FinalPart(int id = -2)
        {
            ID = id;
        }

        public int ID;
    }

}
