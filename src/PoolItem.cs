using UnityEngine;

/// <summary>
/// Base for the scripts of the pooled and spawning objects. The pools themselves live in
/// PoolManager.
/// </summary>
public class PoolItem : MonoBehaviour {
}
