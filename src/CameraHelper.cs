/*
 * Camera geometry helpers.
 */
using UnityEngine;

public static class CameraHelper {

	/// <summary>
	/// The world rectangle an orthographic camera sees, on the plane of its position.
	/// </summary>
	public static Rect GetOrthogonalCameraVisibleArea (Camera camera) {
		float height = camera.orthographicSize * 2f;
		float width = height * camera.aspect;
		Vector3 center = camera.transform.position;
		return new Rect(center.x - width / 2f, center.y - height / 2f, width, height);
	}
}
