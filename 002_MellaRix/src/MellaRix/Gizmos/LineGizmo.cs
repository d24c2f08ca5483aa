/*
 * Draws one line segment with a LineRenderer that stays hidden until SetLinePosition first
 * supplies its two endpoints.
 */
using UnityEngine;

namespace MellaRix.Gizmos
{
	[RequireComponent(typeof(LineRenderer))]
	public class LineGizmo : MonoBehaviour
	{
		[SerializeField] private float _lineWidth;
		public float LineWidth
		{
			get => _lineWidth;
			set
			{
				_lineWidth = value;
				_lineRenderer.startWidth = _lineWidth;
				_lineRenderer.endWidth = _lineWidth;
			}
		}
		
		private LineRenderer _lineRenderer;

		protected void Awake()
		{
			_lineRenderer = GetComponent<LineRenderer>();
			_lineRenderer.startWidth = _lineWidth;
			_lineRenderer.endWidth = _lineWidth;
			_lineRenderer.useWorldSpace = false;
			_lineRenderer.enabled = false;
		}
		
		public void SetLinePosition(Vector3 start, Vector3 end, Space space = Space.World)
		{
			_lineRenderer.enabled = true;
			_lineRenderer.positionCount = 2;
			// Space.World takes the points as world coordinates; any other value makes them local
			// to this object.
			_lineRenderer.useWorldSpace = space == Space.World;
			_lineRenderer.SetPositions(new[] { start, end});
		}

		public void SetColor(Color color)
		{
			// Reading material gives this renderer its own material instance, so the color change
			// does not reach other users of the shared material.
			_lineRenderer.material.color = color;
		}
	}
}
