/*
 * Returns the active object with the given tag nearest to posPlayer, comparing squared distances.
 * Returns null when no object has the tag.
 */
using UnityEngine;

public static class Util  {
	public static GameObject GetNearestTaggedObject(string tag, Transform posPlayer) {
		float distance = Mathf.Infinity;
		GameObject[] taggedObjects = GameObject.FindGameObjectsWithTag(tag);
		GameObject closest = null;
		foreach (GameObject go in taggedObjects) {
			Transform t = go.transform;
			float curDistance = (t.position - posPlayer.position).sqrMagnitude;
			if (curDistance < distance) {
				closest = go;
				distance = curDistance;
			}
		}
		return closest;
	}
}
