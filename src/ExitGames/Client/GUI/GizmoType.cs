namespace ExitGames.Client.GUI
{
	/// <summary>
	/// Supported gizmo types.
	/// </summary>
	public enum GizmoType
	{
		/// <summary>
		/// A wire sphere is just the outline of a sphere.
		/// </summary>
		WireSphere,
		/// <summary>
		/// A sphere that is filled in.
		/// </summary>
		Sphere,
		/// <summary>
		/// A wire cube is an outline of a cube.
		/// </summary>
		WireCube,
		/// <summary>
		/// A cube that is filled in.
		/// </summary>
		Cube
	}
}
