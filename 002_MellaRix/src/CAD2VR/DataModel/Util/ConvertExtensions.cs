/*
 * Extension methods that turn raw float arrays into the rendered model's vector types by taking
 * components in order: 0-2 for a three-component vector and 0-1 for a two-component one. Extra
 * elements are ignored, and shorter arrays throw IndexOutOfRangeException. The jagged-array
 * version converts each inner array the same way.
 */
namespace CAD2VR.DataModel.Util
{
    public static class ConvertExtensions
    {
        // Converts arrays of floats to Vector3 with direct mapping
        public static Data.Rendered.InternalVector3[] ToInternalVector3Array(this float[][] atomicVectors)
        {
            Data.Rendered.InternalVector3[] result = new Data.Rendered.InternalVector3[atomicVectors.Length];
            for (int i=0;i < result.Length; i++)
            {
                result[i] = ToInternalVector3(atomicVectors[i]);
            }
            return result;
        }
        public static Data.Rendered.InternalVector3 ToInternalVector3(this float[] atomicVector)
        {
            return new Data.Rendered.InternalVector3(atomicVector[0], atomicVector[1], atomicVector[2]);
        }

        public static Data.Rendered.InternalVector2 ToInternalVector2(this float[] atomicVector)
        {
            return new Data.Rendered.InternalVector2(atomicVector[0], atomicVector[1]);
        }
    }
}
