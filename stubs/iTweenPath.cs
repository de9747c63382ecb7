// Stand-in for iTween's path editor component (outside code, not available here): named lists of
// nodes that register themselves when enabled so iTween.MoveTo can follow them.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName;
	public List<Vector3> nodes = new List<Vector3>();

	static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void OnEnable()
	{
		// A path added from code gets its name afterwards, and registers when enabled again.
		if (!string.IsNullOrEmpty(pathName))
			paths[pathName] = this;
	}

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (requestedName != null && paths.TryGetValue(requestedName, out path) && path != null)
			return path.nodes.ToArray();
		Debug.LogError("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
