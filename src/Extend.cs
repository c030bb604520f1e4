/*
 * Adds extension methods for finding components. These are a search that walks up the transform
 * hierarchy, null-tolerant lookups on GameObjects and Components, and a get-or-add helper. The
 * generic forms forward to the Type-based forms and cast the result with as.
 */
using UnityEngine;
using System ;


public static class ComponentExtend
{
	public static Component GetComponentInParent(this Component component, System.Type type)
	{
		// The search starts at the component's own transform, so a match on the same object wins
		// over any ancestor. The loop ends after the root, whose parent is null.
		for (Transform t = component.transform; t != null; t = t.parent)
		{
			if (t.GetComponent(type) != null)
			{
				return t.GetComponent(type);
			}
		}
		return null;
	}

	public static T GetComponentInParent<T>(this Component component)
		where T : Component
	{
		return component.GetComponentInParent(typeof(T)) as T;
	}

	public static Component SafeGetComponent(this GameObject gameObject, System.Type type)
	{
		if (gameObject == null)
		{
			return null;
		}
		return gameObject.GetComponent(type);
	}

	public static T SafeGetComponent<T>(this GameObject gameObject)
		where T : UnityEngine.Component
	{
		return gameObject.SafeGetComponent(typeof(T)) as T;
	}

	public static Component SafeGetComponent(this Component component, System.Type type)
	{
		if (component == null)
		{
			return null;
		}
		return component.GetComponent(type);
	}

	public static T SafeGetComponent<T>(this Component component)
		where T : UnityEngine.Component
	{
		return component.SafeGetComponent(typeof(T)) as T;
	}
}

public static class MonoBehaviourExtend
{
	public static T GetOrAddComponent<T>(this Component child) where T: Component {
        T result = child.GetComponent<T>();
        if (result == null) {
            result = child.gameObject.AddComponent<T>();
        }
        return result;
    }
}
