/*
 * Extension methods that set and clear bits in a Unity LayerMask by layer index and combine whole
 * masks. They also change a Camera's culling mask by reading it, changing a copy and writing it
 * back. LayerMask is a struct passed by value, so the mask methods return a new mask and leave the
 * caller's variable unchanged unless the result is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix
{
    public static class LayerMaskUtility
    {
        public static LayerMask Join(this LayerMask layerMask, int layer0, int layer1, int layer2)
        {
            // Each index sets bit 1 << index, so layers 0 and 3 give 9. C# uses only the low five
            // bits of an int shift count, so indices outside 0 to 31 wrap around.
            layerMask |= (1 << layer0);
            layerMask |= (1 << layer1);
            layerMask |= (1 << layer2);
            return layerMask;
        }

        public static LayerMask Join(this LayerMask layerMask, int layer0, int layer1)
        {
            layerMask |= (1 << layer0);
            layerMask |= (1 << layer1);
            return layerMask;
        }

        public static LayerMask Join(this LayerMask layerMask, params int[] layers)
        {
            for (int i = 0; i < layers.Length; i++)
            {
                layerMask |= (1 << layers[i]);
            }
            return layerMask;
        }

        public static LayerMask Join(this LayerMask layerMask, int layer0)
        {
            layerMask |= (1 << layer0);
            return layerMask;
        }

        public static LayerMask Except(this LayerMask layerMask, int layer0, int layer1, int layer2)
        {
            // AND NOT clears each bit; clearing a bit that is not set changes nothing, so 9 except
            // layer 3 gives 1.
            layerMask &= ~(1 << layer0);
            layerMask &= ~(1 << layer1);
            layerMask &= ~(1 << layer2);
            return layerMask;
        }

        public static LayerMask Except(this LayerMask layerMask, int layer0, int layer1)
        {
            layerMask &= ~(1 << layer0);
            layerMask &= ~(1 << layer1);
            return layerMask;
        }

        public static LayerMask Except(this LayerMask layerMask, params int[] layers)
        {
            for (int i = 0; i < layers.Length; i++)
            {
                layerMask &= ~(1 << layers[i]);
            }
            return layerMask;
        }

        public static LayerMask Except(this LayerMask layerMask, int layer0)
        {
            layerMask &= ~(1 << layer0);
            return layerMask;
        }

        public static LayerMask Join(this LayerMask layerMask1, LayerMask layerMask2)
        {
            return layerMask1 | layerMask2;
        }

        public static LayerMask Except(this LayerMask layerMask1, LayerMask layerMask2)
        {
            return layerMask1 & ~layerMask2;
        }

        public static void AddToCullingMask(this Camera camera, params int[] layers)
        {
            // cullingMask is read into a LayerMask, changed and assigned back, because the mask
            // extensions cannot alter the camera's value in place.
            LayerMask layerMask = camera.cullingMask;
            camera.cullingMask = layerMask.Join(layers);
        }

        public static void AddToCullingMask(this Camera camera, int layer0)
        {
            LayerMask layerMask = camera.cullingMask;
            camera.cullingMask = layerMask.Join(layer0);
        }

        public static void RemoveFromCullingMask(this Camera camera, params int[] layers)
        {
            LayerMask layerMask = camera.cullingMask;
            camera.cullingMask = layerMask.Except(layers);
        }

        public static void RemoveFromCullingMask(this Camera camera, int layer0)
        {
            LayerMask layerMask = camera.cullingMask;
            camera.cullingMask = layerMask.Except(layer0);
        }

        public static void ToLayerList(this LayerMask layerMask, List<int> layers)
        {
            if (layers != null)
                layers.Clear();
            else
                layers = new List<int>();

            // Adds the index of every set bit in ascending order from 0 to 31 to the cleared list,
            // so a mask of 9 yields 0 and 3.
            int layer = 0;
            while (layer < 32)
            {
                if (layerMask.ContainsLayer(layer))
                    layers.Add(layer);

                layer++;
            }

        }

        private static bool ContainsLayer(this LayerMask layerMask, int layer)
        {
            return ((1 << layer) & layerMask) != 0;
        }
    }
}
