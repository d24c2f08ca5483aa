/*
 * Shows the speaking and hearing indicators by changing only the alpha of two renderers' colors,
 * taking the RGB each time from the base colors read at Start.
 */
using UnityEngine;

namespace MellaRix.Networking.Voice
{
    public class CharacterVoiceUI : MonoBehaviour
    {
        public MeshRenderer Speak;
        public MeshRenderer Hear;
        public Color _colorSpeak;
        public Color _colorHear;

        protected void Start()
        {
            _colorSpeak = Speak.sharedMaterials[0].color;
            _colorHear = Hear.sharedMaterials[0].color;
        }

        public void EnableSpeakerUI(float colorAlfa)
        {
            // Renderer.materials returns per-renderer material instances, so other objects sharing
            // the material keep their color.
            Speak.materials[0].color = new Color(_colorSpeak.r, _colorSpeak.g, _colorSpeak.b, colorAlfa);
        }

        public void EnableListenerUI(float colorAlfa)
        {
            Hear.materials[0].color = new Color(_colorHear.r, _colorHear.g, _colorHear.b, colorAlfa);
        }
    }
}
