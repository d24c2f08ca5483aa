/*
 * Value bundle of output path, camera pose and projection, which ScreenshotCamera.ApplySettings
 * applies before capturing.
 */
using UnityEngine;

namespace MellaRix.Tools.Screenshot
{
	public struct ScreenshotSettings
	{
		public string Path { get; private set; }
		public Vector3 Position { get; private set; }
		public Quaternion Rotation { get; private set; }
		public bool Orthographic { get; private set; }
		public float OrthographicSize { get; private set; }

		/// <summary>
		/// The four-argument form sets OrthographicSize to 0.
		/// </summary>
		public ScreenshotSettings(string path, Vector3 position, Quaternion rotation, bool orthographic)
			: this(path, position, rotation, orthographic, 0)
		{
		}

		public ScreenshotSettings(string path, Vector3 position, Quaternion rotation, bool orthographic, float orthographicSize)
		{
			Path = path;
			Position = position;
			Rotation = rotation;
			Orthographic = orthographic;
			OrthographicSize = orthographicSize;
		}

		/// <summary>
		/// Produces the multi-line text that ApplySettings logs, with the rotation shown as Euler
		/// angles.
		/// </summary>
		public override string ToString()
		{
			return "--Screenshot Settings--"
				+ $"\n\tPath: \"{Path}\""
				+ $"\n\tPosition: {Position}"
				+ $"\n\tRotation: {Rotation.eulerAngles}"
				+ $"\n\tOrthographic: {Orthographic}"
				+ $"\n\tOrthographic Size: {OrthographicSize}"
				;
		}
	}
}
