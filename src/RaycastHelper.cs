/*
 * Raycast helpers.
 */
using UnityEngine;
using System;

public static class RaycastHelper {

	/// <summary>
	/// The hits ordered nearest first from the given object.
	/// </summary>
	public static RaycastHit[] SortByDistance (RaycastHit[] hits, GameObject from) {
		Vector3 origin = from.transform.position;
		RaycastHit[] sorted = (RaycastHit[]) hits.Clone();
		Array.Sort(sorted, (a, b) => Vector3.Distance(origin, a.point).CompareTo(Vector3.Distance(origin, b.point)));
		return sorted;
	}
}
