/*
 * Wraps a native material handle and reads its scalar shading and physical values, plus an
 * attached picture, through DtkApiWrapper. A material is either created natively by the default
 * constructor or adopted from a handle, as Dtk_Mesh.GetMaterial does, and DisposePointer passes
 * the handle to the native destroy function in both cases. Every property calls CheckClass and
 * then reads straight from the native object, so no value is cached and each access costs one
 * native call.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Material : DtkBaseClass, IDtk_Material
    {
        // PInvoke calls
        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Material_INIT();

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Material_DESTROY(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Material_IsNull(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Material_GetAmbient(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Material_GetDiffuse(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Material_GetSpecular(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Material_GetRefraction(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Material_GetTransparency(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Material_GetReflectivity(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Material_GetRoughness(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Material_GetDensity(IntPtr material);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Material_GetPicture(IntPtr material);

        // Constructors

        public Dtk_Material()
        {
            Pointer = Dtk_Material_INIT();
        }

        /// <summary>
        /// The handle is stored unchecked here; CheckClass first runs on it when an accessor is
        /// called.
        /// </summary>
        public Dtk_Material(IntPtr ptr)
        {
            Pointer = ptr;
        }

        // Methods

        public override bool IsNull()
        {
            // The || short-circuits, so Dtk_Material_IsNull is only reached when Pointer itself is
            // non-null.
            return IsPtrNull(Pointer) || Dtk_Material_IsNull(Pointer);
        }

        protected override void DisposePointer()
        {
            // This also applies to handles adopted through the IntPtr constructor, such as the one
            // returned by Dtk_Mesh.GetMaterial.
            Dtk_Material_DESTROY(Pointer);
        }

        /// <summary>
        /// Ambient is read fresh on each get, so two reads can differ if the native material
        /// changes between them.
        /// </summary>
        public float Ambient
        {
            get
            {
                CheckClass();
                return Dtk_Material_GetAmbient(Pointer);
            }
        }

        public float Diffuse
        {
            get
            {
                CheckClass();
                return Dtk_Material_GetDiffuse(Pointer);
            }
        }

        public float Specular
        {
            get
            {
                CheckClass();
                return Dtk_Material_GetSpecular(Pointer);
            }
        }

        public float Refraction
        {
            get
            {
                CheckClass();
                return Dtk_Material_GetRefraction(Pointer);
            }
        }

        public float Transparency
        {
            get
            {
                // Like the other getters, Transparency returns the native float as it comes, with
                // no range check on the C# side.
                CheckClass();
                return Dtk_Material_GetTransparency(Pointer);
            }
        }

        public float Reflectivity
        {
            get
            {
                CheckClass();
                return Dtk_Material_GetReflectivity(Pointer);
            }
        }

        public float Roughness
        {
            get
            {
                CheckClass();
                return Dtk_Material_GetRoughness(Pointer);
            }
        }

        public float Density
        {
            get
            {
                CheckClass();
                return Dtk_Material_GetDensity(Pointer);
            }
        }

        /// <summary>
        /// Each get builds a new Dtk_Picture around whatever handle the native getter returns, so
        /// repeated reads yield distinct wrapper objects.
        /// </summary>
        public IDtk_Picture Picture
        {
            get
            {
                CheckClass();
                return new Dtk_Picture(Dtk_Material_GetPicture(Pointer));
            }
        }
    }
}
