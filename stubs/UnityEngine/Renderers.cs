// A plain stand-in for the Unity engine's renderers: nothing is painted, they keep their values so
// that the screen can list them.
namespace UnityEngine
{
	public sealed class LineRenderer : Component
	{
		readonly Vector3[] positions = new Vector3[2];
		public Color startColor { get; private set; }
		public Color endColor { get; private set; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public sealed class TrailRenderer : Component
	{
		public float time;
	}

	public sealed class ParticleSystem : Component
	{
		public float startLifetime = 5, startSize = 1;
		public Color startColor;
	}
}
